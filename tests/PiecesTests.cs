/*
 * Checks standalone components one at a time. Each test adds a component to a fresh object, sets
 * its public fields, and samples its transform over simulated time with Track, checking ranges
 * with GoesAndReturns. Other tests read saved values, renderers and Advertisement counters
 * directly. Rotation checks read quaternion components, so an angle θ about z shows as sin(θ/2).
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>Saved-value sets, layers, moving pieces, tween samples, label colour and ads.</summary>
public class PiecesTests : GameTest
{
	[Fact]
	public void SavedValueSetsKeepValuesPerDatabaseName()
	{
		// Each database name keeps its own values. A default is returned only when the key is
		// missing, so a stored 0 reads back as 0.
		TPlayerPrefs.SetDataBase("alice");
		TPlayerPrefs.SetInt("coins", 5);
		TPlayerPrefs.SetFloat("speed", 1.5f);
		TPlayerPrefs.SetString("hat", "red");
		TPlayerPrefs.SetDataBase("bob");
		Assert.False(TPlayerPrefs.HasKey("coins"));
		Assert.Equal(7, TPlayerPrefs.GetInt("coins", 7));
		TPlayerPrefs.SetInt("coins", 0);
		Assert.Equal(0, TPlayerPrefs.GetInt("coins", 7));
		TPlayerPrefs.SetDataBase("alice");
		Assert.Equal((5, 1.5f, "red"), (TPlayerPrefs.GetInt("coins"), TPlayerPrefs.GetFloat("speed"), TPlayerPrefs.GetString("hat")));
		// The default database does not see values saved under "alice".
		TPlayerPrefs.SetDefaultDataBase();
		Assert.Equal("none", TPlayerPrefs.GetString("hat", "none"));
	}

	[Fact]
	public void LayersGroupShowHideAndToggleObjects()
	{
		LayersManager layers = Add<LayersManager>("Layers");
		layers.Initialize();
		GameObject tree = Make("Tree");
		Renderer trunk = tree.AddComponent<Renderer>();
		Renderer leaf = Make("Leaf", 0, 1, tree).AddComponent<Renderer>();
		GameObject rock = Make("Rock");
		// A repeated name and a blank name are both rejected with a logged message, leaving a
		// single layer.
		layers.AddLayer("scenery", new[] { tree, rock });
		layers.AddLayer("scenery", new[] { rock });
		layers.AddLayer("  ", new[] { rock });
		Assert.Single(layers.all_layers);
		Assert.Contains("already exists", Output.ToString());
		Assert.Contains("valid layer name", Output.ToString());

		TLayer layer = layers.GetLayerByName("scenery");
		// IDs come back in the order of the first add.
		Assert.Equal(new[] { tree.GetInstanceID(), rock.GetInstanceID() }, layer.GetIDs());
		// ShowHide flips renderers including children; ToggleEnable deactivates objects, so Find
		// no longer sees them.
		layer.ShowHide();
		Assert.False(trunk.enabled || leaf.enabled);
		layer.ShowHide();
		Assert.True(trunk.enabled && leaf.enabled);
		layer.ToggleEnable();
		Assert.Null(GameObject.Find("Rock"));
		layer.ToggleEnable();
		Assert.NotNull(GameObject.Find("Rock"));

		// Deleting removes the layer and its component after a frame, but the objects stay.
		layers.DeleteLayer(layer);
		Host.Frame();
		Assert.Null(layers.GetLayerByName("scenery"));
		Assert.Empty(layers.all_layers);
		Assert.Null(layers.GetComponent<TLayer>());
		Assert.NotNull(GameObject.Find("Tree"));
	}

	[Fact]
	public void AutoRotationTurnsByDegreesPerSecond()
	{
		AutoRotation spin = Add<AutoRotation>("Spin");
		spin.rotations_speeds = new Vector3(0, 0, 90);
		Host.Run(1);
		// At 90 degrees per second, one second gives 90 degrees about z, whose quaternion z is
		// sin(45°) ≈ 0.7071.
		Assert.Equal(0.7071f, spin.transform.rotation.z, 2);
	}

	[Fact]
	public void BeltCarriesThePlatformToEachWaypointAndWraps()
	{
		CintaGiratoria belt = Add<CintaGiratoria>("Belt");
		belt.obj_platform = Make("Platform");
		belt.l_t_way_points.Add(Make("A").transform);
		belt.l_t_way_points.Add(Make("B", 10).transform);
		belt.f_time = 0.1f;
		// The platform reaches B at x 10 and wraps back to A within two seconds.
		GoesAndReturns(Track(2, () => belt.obj_platform.transform.position.x), 9, 1);
	}

	[Fact]
	public void CircuitGoesRoundItsWaypointsFromTheSecond()
	{
		Circuito circuit = Add<Circuito>("Circuit");
		circuit.obj_base = Make("Base").transform;
		// With waypoints (0,0), (10,0) and (10,10), the base reaches the right corner before the
		// top, then comes back near the start.
		foreach (var (x, y) in new[] { (0, 0), (10, 0), (10, 10) }) circuit.l_waypoints.Add(Make("W", x, y).transform);
		circuit.f_time = 10;
		circuit.v3_offset = new Vector3(0, -1, 0);
		Vector3[] path = Track(3, () => circuit.obj_base.position);
		int right = System.Array.FindIndex(path, p => p.x > 9 && p.y < 2.5f);
		int up = System.Array.FindIndex(path, p => p.y > 10);
		Assert.InRange(right, 0, up - 1);
		Assert.Contains(path.Skip(up), p => p.x < 1 && p.y < 2);
	}

	[Fact]
	public void MoveToShuttlesBetweenItsPoints()
	{
		MoveTo mover = Add<MoveTo>("Mover");
		// A sits at x 10 and B at the origin; the mover must pass near both within three seconds.
		mover.t_point_a = Make("A", 10).transform;
		mover.t_point_b = Make("B").transform;
		mover.f_time = 10;
		GoesAndReturns(Track(3, () => mover.transform.position.x), 9, 1);
	}

	[Fact]
	public void LevitationBobsWithinItsOffset()
	{
		Levitation bob = Add<Levitation>("Bob", 0, 2);
		// From y 2 with offset 0.5, heights stay close to 1.5 to 2.5.
		bob.y_offset = 0.5f;
		bob.movement_speed = 1;
		float[] heights = Track(3, () => bob.transform.position.y);
		Assert.InRange(heights.Max(), 2.45f, 2.52f);
		Assert.InRange(heights.Min(), 1.48f, 1.55f);
	}

	[Fact]
	public void LevitationEffectDriftsToItsTarget()
	{
		LevitationEffect drift = Add<LevitationEffect>("Drift");
		drift.t_target_pos = new[] { Make("Target", 5).transform };
		// The first frame covers 0.05 of the 5 units. After four seconds the object is close to
		// the target without passing it.
		Host.Frame();
		Assert.Equal(0.05f, drift.transform.position.x, 3);
		Host.Run(4);
		Assert.InRange(drift.transform.position.x, 4.3f, 5);
	}

	[Fact]
	public void PendulumSwingsBetweenItsLimits()
	{
		Pendulo pendulum = Add<Pendulo>("Pendulum");
		// The swing turns back at the ±0.3 limits, overshooting by at most one step.
		pendulum.maxAngle = 0.3f;
		pendulum.minAngle = -0.3f;
		pendulum.difAngle = 0.01f;
		pendulum.f_rotation_speed = 90;
		float[] angles = Track(4, () => pendulum.transform.rotation.z);
		GoesAndReturns(angles, 0.28f, -0.28f);
		Assert.InRange(angles.Max(), 0.3f, 0.33f);
		Assert.InRange(angles.Min(), -0.33f, -0.3f);
	}

	[Fact]
	public void RotationPivotRocksBetweenItsLimits()
	{
		RotationPivot pivot = Add<RotationPivot>("Pivot");
		// No limits are set here, so the range checked is the component's own, which is not
		// symmetric.
		pivot.rotationSpeed = new Vector3(0, 0, 90);
		float[] angles = Track(5, () => pivot.transform.rotation.z);
		GoesAndReturns(angles, 0.49f, -0.39f);
		Assert.InRange(angles.Max(), 0.5f, 0.52f);
		Assert.InRange(angles.Min(), -0.42f, -0.4f);
	}

	[Fact]
	public void BallForcePushesAtOnceAndEveryFiveSeconds()
	{
		BallForce push = Add<BallForce>("Ball");
		Rigidbody body = push.gameObject.AddComponent<Rigidbody>();
		// VelocityChange adds 2 at once and again at five seconds, giving 4.
		push.i_force = 2;
		push.mode = ForceMode.VelocityChange;
		Host.Frame();
		Assert.Equal(2, body.velocity.x);
		Host.Run(4.9f);
		Assert.Equal(2, body.velocity.x);
		Host.Run(0.2f);
		Assert.Equal(4, body.velocity.x);
		Assert.True(push.transform.position.x > 10);
	}

	[Fact]
	public void AutoHideHidesOnlyTheRenderer()
	{
		// Only the renderer is disabled; the object stays active.
		AutoHide hide = Add<AutoHide>("Hidden");
		Renderer look = hide.gameObject.AddComponent<Renderer>();
		Host.Frame();
		Assert.False(look.enabled);
		Assert.NotNull(GameObject.Find("Hidden"));
	}

	[Fact]
	public void TweenSamplesMoveAndTurnBackAndForth()
	{
		// Both samples run with their default settings.
		MoveSample move = Add<MoveSample>("Move");
		RotateSample turn = Add<RotateSample>("Turn");
		float[] turns = Track(5, () => turn.transform.rotation.x);
		GoesAndReturns(turns, 0.7f, 0.02f);
		GoesAndReturns(Track(3, () => move.transform.position.x), 1.95f, 0.05f);
	}

	[Fact]
	public void SampleInfoDrawsItsLabelsAndOpensTheAddressOnClick()
	{
		// The address opens only after the click is handled on later frames.
		Add<SampleInfo>("Info");
		Host.Frame();
		Assert.Contains(Host.Drawn, text => text.StartsWith("iTween can spin"));
		Assert.Equal(0, Count("[open]"));
		Host.Click("http://itween.pixelplacement.com");
		Host.Frame();
		Host.Frame();
		Assert.Equal(1, Count("[open] http://itween.pixelplacement.com"));
	}

	[Fact]
	public void LabelColourComesFromItsSetting()
	{
		// Setting the colour on the prefab takes effect on its instantiated copy.
		GameObject prefab = Host.Prefab("Label");
		prefab.AddComponent<GUIText_Color>().labelColor = Color.red;
		GameObject label = (GameObject)Object.Instantiate(prefab);
		Color colour = label.GetComponent<GUIText>().material.color;
		Assert.Equal((1f, 0f), (colour.r, colour.g));
	}

	[Fact]
	public void AdsStartOnceAndSurviveSceneLoads()
	{
		// The ads object outlives the scene load, and initialization happens once.
		Add<AdsScript>("Ads");
		Host.Frame();
		Assert.True(Advertisement.isInitialized);
		Application.LoadLevel("MainScreen");
		Host.Run(1);
		Assert.Equal("MainScreen", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Ads"));
		Assert.Equal(1, Advertisement.initializations);
	}
}
