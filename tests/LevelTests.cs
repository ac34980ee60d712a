/*
 * Drives a loaded level scene through GameLogic.instance and checks what the level does. Each test
 * loads a level with Play, then acts on it in one of three ways: screen-space swipes, moving balls
 * onto objects, or clearing GameLogic's ball and can lists. It then advances time with Host.Frame
 * or Host.Run. Finally it reads the lists, saved PlayerPrefs, spawned objects found by name,
 * logged sound lines and the loaded scene name. End forces a result by emptying one list and
 * waiting past the three-second finish delay.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The start's level: start, aim and shoot, barrels, win and lose, after the game, pause.</summary>
public class LevelTests : GameTest
{
	/// <summary>
	/// Runs one frame after loading so the level's setup has run before GameLogic.instance is read
	/// for the new scene.
	/// </summary>
	static GameLogic Play(string level = "Level_1")
	{
		Host.Load(level);
		Host.Frame();
		return GameLogic.instance;
	}

	/// <summary>
	/// Swipes are built in screen pixels from this point, so the offsets below are pixel lengths:
	/// 200 is under and 300 is over the 250-pixel power-shot line.
	/// </summary>
	static Vector3 OnScreen(GameObject go) => Camera.main.WorldToScreenPoint(go.transform.position);

	/// <summary>
	/// The swipe must begin on the ball so the touch selects it; swipes starting away from any ball
	/// do not shoot.
	/// </summary>
	static void Shoot(GameObject ball, Vector3 swipe) => Scenes.Swipe(OnScreen(ball), OnScreen(ball) + swipe);

	/// <summary>
	/// Emptying l_cans counts as a win, while emptying l_balls with cans left counts as a loss. 3.1
	/// seconds is just past the three-second wait that the lose test measures.
	/// </summary>
	static void End(bool won)
	{
		if (won) GameLogic.instance.l_cans.Clear();
		else GameLogic.instance.l_balls.Clear();
		Host.Run(3.1f);
	}

	static GameObject Find(string name) => GameObject.Find(name);

	[Fact]
	public void LevelStartCountsDownToAnAdAppliesSoundAndSpawnsBalls()
	{
		// With random_ads at 5, loads one to five show no ad and the sixth shows one. The counter
		// is then stored again somewhere between 5 and 17.
		PlayerPrefs.SetInt("random_ads", 5);
		PlayerPrefs.SetInt("sound_enabled", 0);
		for (int load = 1; load <= 6; load++)
		{
			Play();
			Assert.Equal(load == 6 ? 1 : 0, Advertisement.shows);
		}
		Assert.InRange(PlayerPrefs.GetInt("random_ads"), 5, 17);
		Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
		GameLogic logic = GameLogic.instance;
		// Balls spawn at two fixed points, and the remaining-ball count starts at their number.
		Assert.Equal(new[] { new Vector3(-3, -2, 0), new Vector3(-3, 3, 0) }, logic.l_balls.Select(b => b.transform.position));
		Assert.Equal(2, logic.i_total_final_balls);
		Assert.Equal(new[] { "ExplosiveBarrel", "NormalBarrel" }, logic.l_cans.Select(c => c.name));
	}

	[Fact]
	public void TouchingABallAndSwipingShootsItOnceTowardTheSwipesEnd()
	{
		GameLogic logic = Play();
		GameObject ball = logic.l_balls[0];
		Rigidbody body = ball.GetComponent<Rigidbody>();
		// A second swipe on the ball already shot must change nothing: velocity stays 1.5, the
		// count drops once from 2 to 1, and the drag sound plays once.
		for (int shot = 0; shot < 2; shot++)
		{
			Shoot(ball, new Vector3(200, 0, 0));
			Assert.Equal(1.5f, body.velocity.x, 3);
			Assert.Equal(1, logic.i_total_final_balls);
		}
		// A shot clears the selection.
		Assert.Null(logic.obj_selected_ball);
		Assert.Equal(1, Count("[sound] drag"));
		Assert.Equal(0, Count("power_shot"));
	}

	[Fact]
	public void ASwipeOver250PixelsIsAPowerShot()
	{
		GameObject ball = Play().l_balls[0];
		Shoot(ball, new Vector3(300, 0, 0));
		Assert.Equal(3.75f, ball.GetComponent<Rigidbody>().velocity.x, 3);
		Assert.Equal("power", ball.GetComponent<Renderer>().material.name);
		Assert.True(ball.transform.FindChild("Electric").gameObject.activeSelf);
		Assert.True(Find("ElectricGround(Clone)") && Find("ElectricFlash(Clone)"));
		Assert.Equal(1, Count("[sound] power_shot"));
	}

	[Fact]
	public void DownwardSwipesAndUntouchedBallsDoNotShootAndTheCountStopsAtZero()
	{
		GameLogic logic = Play();
		GameObject ball = logic.l_balls[0];
		// A long but downward swipe (y -300) is rejected, and the next swipe starts far from any
		// ball.
		Shoot(ball, new Vector3(50, -300, 0));
		Scenes.Swipe(new Vector3(700, 550, 0), new Vector3(790, 550, 0));
		Assert.Equal(Vector3.zero, ball.GetComponent<Rigidbody>().velocity);
		Assert.Equal(2, logic.i_total_final_balls);
		// From zero the count stays at zero, yet the shot still fires.
		logic.i_total_final_balls = 0;
		Shoot(ball, new Vector3(200, 0, 0));
		Assert.Equal(0, logic.i_total_final_balls);
		Assert.NotEqual(Vector3.zero, ball.GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void AnExplosiveBarrelClearsAtOnceBlastsItsNeighbourAndGoesAfterItsTime()
	{
		GameLogic logic = Play();
		GameObject barrel = Find("ExplosiveBarrel");
		// Placing the ball on the barrel makes them collide on the next frame. The barrel leaves
		// l_cans at once but stays in the scene, hidden and without collision, until its pieces
		// finish.
		logic.l_balls[0].transform.position = barrel.transform.position;
		Host.Frame();
		Assert.Equal(new[] { "NormalBarrel" }, logic.l_cans.Select(c => c.name));
		Assert.False(barrel.GetComponent<Renderer>().enabled);
		Assert.False(barrel.transform.FindChild("BarrelCollider").GetComponent<MeshCollider>().enabled);
		Assert.NotNull(Find("ExplosionParticles(Clone)"));
		// The blast pushes the other barrel on the following frame, toward positive x.
		Host.Frame();
		Assert.True(Find("NormalBarrel").GetComponent<Rigidbody>().velocity.x > 0);
		// Pieces exist before one second has passed, and by about 1.1 seconds both the barrel and
		// the pieces are gone.
		Host.Run(0.9f);
		Assert.NotNull(Find("BarrelPieces(Clone)"));
		Host.Run(0.2f);
		Assert.Null(Find("ExplosiveBarrel") ?? Find("BarrelPieces(Clone)"));
	}

	[Fact]
	public void ANormalBarrelDentsOnceAndStaysCounted()
	{
		GameLogic logic = Play();
		GameObject barrel = Find("NormalBarrel"), ball = logic.l_balls[0];
		// The extra HitSound plays "thud" on every hit, while the barrel's own "hit" sound plays
		// only on the first dent.
		barrel.AddComponent<HitSound>().sound = Scenes.Clip("thud");
		for (int hit = 0; hit < 2; hit++)
		{
			ball.transform.position = barrel.transform.position;
			Host.Frame();
			// Moving the ball away between hits makes each contact a new collision.
			ball.transform.position = new Vector3(-9, 0, 0);
			Host.Frame();
		}
		Assert.Equal("dented", barrel.GetComponent<MeshFilter>().mesh.name);
		Assert.Equal((1, 2), (Count("[sound] hit"), Count("[sound] thud")));
		Assert.Equal(2, logic.l_cans.Count);
	}

	[Fact]
	public void TheBonusBarrelGivesOneMoreBall()
	{
		// The bonus is built before the first frame and tagged ObjectCan, so the level counts it
		// as a third can. Touching it adds a third ball at the second spawn point and removes the
		// bonus, leaving two cans.
		Host.Load("Level_1");
		GameObject bonus = Make("Bonus", 0, 5);
		bonus.tag = "ObjectCan";
		bonus.AddComponent<SphereCollider>();
		MoreBalls more = bonus.AddComponent<MoreBalls>();
		more.obj_particles_prefab = Host.Prefab("Acid");
		Host.Frame();
		GameLogic logic = GameLogic.instance;
		logic.l_balls[0].transform.position = bonus.transform.position;
		Host.Frame();
		Assert.Equal((3, 3, 2), (logic.l_balls.Count, logic.i_total_final_balls, logic.l_cans.Count));
		Assert.Equal(new Vector3(-3, 3, 0), logic.l_balls[2].transform.position);
		Assert.True(bonus == null);
	}

	[Fact]
	public void OutOfBoundsBallsAndBarrelsLeaveTheCounts()
	{
		GameLogic logic = Play();
		GameObject ball = logic.l_balls[0], barrel = Find("NormalBarrel"), junk = Make("Junk");
		junk.tag = "DestroyThis";
		junk.AddComponent<SphereCollider>();
		junk.AddComponent<Rigidbody>();
		// Balls, cans and DestroyThis-tagged objects that reach OutOfBounds are destroyed and
		// dropped from their lists.
		foreach (GameObject go in new[] { ball, barrel, junk }) go.transform.position = Find("OutOfBounds").transform.position;
		Host.Frame();
		Assert.Equal((1, 1), (logic.l_balls.Count, logic.l_cans.Count));
		Assert.True(ball == null && barrel == null && junk == null);
	}

	[Fact]
	public void ShootingTheExplosiveBarrelWinsTheLevel()
	{
		GameLogic logic = Play();
		// The ball is swiped straight at the barrel, and 1.5 seconds lets it hit and the win
		// register. One ball is left, which earns 2 stars and unlocks Level_2.
		Scenes.Swipe(OnScreen(logic.l_balls[0]), OnScreen(Find("ExplosiveBarrel")));
		Host.Run(1.5f);
		Assert.Empty(logic.l_cans);
		Assert.Equal((2, 1), (PlayerPrefs.GetInt("Level_1_stars"), PlayerPrefs.GetInt("Level_2_Unlocked")));
		GameObject panel = Find("FinishPanel");
		PanelTween stars = panel.GetComponent<PanelTween>();
		Assert.Equal(new[] { true, true, false }, new[] { stars.obj_star_1, stars.obj_star_2, stars.obj_star_3 }.Select(s => s.activeSelf));
		// The finish panel's buttons use the UI camera, and the pause button is removed.
		Assert.Same(Find("UICamera").camera, panel.transform.FindChild("NextLevel").GetComponent<tk2dButton>().viewCamera);
		Assert.Null(Find("btnPAUSE"));
		// The win music plays once even as time goes on.
		Host.Run(0.5f);
		Assert.Single(Output.ToString().Split('\n'), line => line == "[sound] win_music");
	}

	[Theory]
	[InlineData(2, 3)]
	[InlineData(1, 2)]
	[InlineData(0, 1)]
	public void StarsFollowTheBallsLeftAndTheBestIsKept(int ballsLeft, int stars)
	{
		// Stars are balls left plus one (2→3, 1→2, 0→1). The saved value keeps the best, so a
		// stored 2 survives a one-star win, but the panel shows this run's stars.
		PlayerPrefs.SetInt("Level_1_stars", 2);
		Play().i_total_final_balls = ballsLeft;
		End(won: true);
		Assert.Equal(Math.Max(stars, 2), PlayerPrefs.GetInt("Level_1_stars"));
		PanelTween panel = Find("FinishPanel").GetComponent<PanelTween>();
		Assert.Equal(stars, new[] { panel.obj_star_1, panel.obj_star_2, panel.obj_star_3 }.Count(s => s.activeSelf));
	}

	[Fact]
	public void WithNoBallsLeftAndBarrelsStandingTheLevelIsLostAfterThreeSecondsUnlessTheyClear()
	{
		// The lose panel appears between 2.9 and 3.1 seconds after balls run out.
		Play().l_balls.Clear();
		Host.Run(2.9f);
		Assert.Null(Find("FinishPanel"));
		Host.Run(0.2f);
		Assert.NotNull(Find("FinishPanel").GetComponent<LosePanel>());
		Assert.Contains("[sound] lose_music", Output.ToString());

		// Clearing the cans within that three-second window wins instead.
		GameLogic logic = Play();
		logic.l_balls.Clear();
		Host.Run(1);
		End(won: true);
		Assert.NotNull(Find("FinishPanel").GetComponent<PanelTween>());
	}

	[Fact]
	public void NextLevelGoesThroughTheLoaderAndAfterTheLastLevelBackToTheList()
	{
		Play();
		End(won: true);
		// NextLevel loads the loader screen first, which then loads Level_2 about a second later.
		Find("FinishPanel").SendMessage("NextLevel");
		Host.Frame();
		Assert.Equal("level_loader_screen", Application.loadedLevelName);
		Host.Run(1.1f);
		Assert.Equal("Level_2", Application.loadedLevelName);

		// Level_125 is the last: nothing further is unlocked and NextLevel returns to SelectLevel.
		Play("Level_125");
		End(won: true);
		Assert.False(PlayerPrefs.HasKey("Level_126_Unlocked"));
		Find("FinishPanel").SendMessage("NextLevel");
		Host.Frame();
		Assert.Equal("SelectLevel", Application.loadedLevelName);
	}

	/// <summary>
	/// A won panel has GoMenu, a lost panel has BackMenu and Retry; each button loads its scene and
	/// leaves no panel behind.
	/// </summary>
	[Theory]
	[InlineData(true, "GoMenu", "SelectLevel")]
	[InlineData(false, "BackMenu", "SelectLevel")]
	[InlineData(false, "Retry", "Level_7")]
	public void FinishPanelButtonsLoadTheirScenes(bool won, string button, string scene)
	{
		Play("Level_7");
		End(won);
		Find("FinishPanel").SendMessage(button);
		Host.Frame();
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Null(Find("FinishPanel"));
	}

	[Fact]
	public void PauseSlidesInThenStopsTimeAndPlayResumes()
	{
		GameLogic logic = Play();
		// A second PauseMenu call does not add a second panel under the UI camera.
		logic.PauseMenu();
		logic.PauseMenu();
		Assert.Single(Find("UICamera").transform.Cast<Transform>());
		Host.Frame();
		Assert.Null(Find("btnPAUSE"));
		// The panel slides in for about a second with time running, then time stops.
		Host.Run(0.9f);
		Assert.Equal(1, Time.timeScale);
		Host.Run(0.2f);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(-58, Find("Title").transform.position.y, 3);
		// Play restores time and the pause button and removes the panel.
		Find("PausePanel").SendMessage("Play");
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(Find("btnPAUSE"));
		Assert.Null(Find("PausePanel"));
	}

	[Theory]
	[InlineData("Replay", "Level_1")]
	[InlineData("GoMenu", "SelectLevel")]
	public void PauseButtonsRestoreTimeAndLoadTheirScenes(string button, string scene)
	{
		Play().PauseMenu();
		// Waits until time is stopped, so each button must restore timeScale to 1 itself.
		Host.Run(1.2f);
		Find("PausePanel").SendMessage(button);
		Host.Frame();
		Assert.Equal((1f, scene), (Time.timeScale, Application.loadedLevelName));
		Assert.Null(Find("PausePanel"));
	}

	[Fact]
	public void TheSoundButtonFlipsTheSavedSettingTheListenerAndItsSprite()
	{
		Play().PauseMenu();
		Host.Frame();
		GameObject panel = Find("PausePanel");
		// The fourth pause button carries the sound icon.
		tk2dSprite icon = panel.GetComponent<PanelPause>().obj_btnFour.GetComponent<tk2dSprite>();
		Assert.Equal("sonido_icono", icon.spriteName);
		panel.SendMessage("SoundChange");
		Assert.Equal((0, false, "mute_icono"), (PlayerPrefs.GetInt("sound_enabled"), Camera.main.GetComponent<AudioListener>().enabled, icon.spriteName));
		panel.SendMessage("SoundChange");
		Assert.Equal((1, true, "sonido_icono"), (PlayerPrefs.GetInt("sound_enabled"), Camera.main.GetComponent<AudioListener>().enabled, icon.spriteName));
	}

	[Fact]
	public void BackMenuLeavesOnlyWhilePlayingAndAWinClosesThePausePanel()
	{
		// BackMenu is ignored after a loss, and also after a win that closes the pause panel and
		// restores time. Only during play does it load SelectLevel.
		GameLogic logic = Play();
		logic.l_balls.Clear();
		Host.Frame();
		logic.BackMenu();
		Host.Frame();
		Assert.Equal("Level_1", Application.loadedLevelName);
		Assert.NotNull(GameLogic.instance);

		logic = Play();
		logic.PauseMenu();
		Host.Run(1.2f);
		logic.l_cans.Clear();
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("PausePanel"));
		logic.BackMenu();
		Host.Frame();
		Assert.Equal("Level_1", Application.loadedLevelName);

		Play().BackMenu();
		Host.Frame();
		Assert.Equal("SelectLevel", Application.loadedLevelName);
	}
}
