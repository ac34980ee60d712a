// The engine player's and editor's part, for the start, the tests and checks: the scene list and the
// builder that fills a scene as it loads, frames, input, prefabs and a reset. Nothing in src/ calls it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>The scenes in build order; Application.loadedLevel is an index into it.</summary>
		public static List<string> Scenes = new List<string>();

		/// <summary>Fills a scene with its objects when it loads.</summary>
		public static Action<string> Builder;

		/// <summary>Unscaled seconds of one frame.</summary>
		public static float FrameTime = 1 / 60f;

		/// <summary>Where PlayerPrefs.Save writes and whence the first use reads.</summary>
		public static string PrefsPath = "playerprefs";

		/// <summary>What the last OnGUI pass drew.</summary>
		public static readonly List<string> Drawn = new List<string>();

		internal static string clicked;

		internal static void Build(string scene) => Builder?.Invoke(scene);

		/// <summary>Loads a scene at once, as the player does at start.</summary>
		public static void Load(string scene)
		{
			Application.LoadLevel(scene);
			Scene.EndOfFrame();
		}

		/// <summary>
		/// One frame: Start where due, Update, invokes, physics, OnGUI, then the end of the frame
		/// (destroys and scene load). This frame's input is cleared after it.
		/// </summary>
		public static void Frame()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Running())
			{
				if (!b.started && Runs(b)) { b.started = true; b.Call("Start"); }
			}
			foreach (MonoBehaviour b in Running())
			{
				if (b.started && Runs(b)) b.Call("Update");
			}
			foreach (MonoBehaviour b in Scene.behaviours.Where(b => b.gameObject.Live).ToList()) b.RunInvokes();
			Physics.Step();
			Drawn.Clear();
			foreach (MonoBehaviour b in Running())
			{
				if (Runs(b)) b.Call("OnGUI");
			}
			Input.frameTouches = new Touch[0];
			Input.keysDown.Clear();
			Input.mouseDown = Input.mouseUp = false;
			clicked = null;
			Scene.EndOfFrame();
		}

		static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.Live;

		static List<MonoBehaviour> Running() => Scene.behaviours.Where(Runs).ToList();

		/// <summary>Frames for that many unscaled seconds.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
		}

		public static void Touches(params Touch[] touches) => Input.frameTouches = touches;

		public static void Mouse(Vector3 position, bool down, bool up)
		{
			Input.mousePosition = position;
			Input.mouseDown = down;
			Input.mouseUp = up;
		}

		public static void Key(KeyCode key) => Input.keysDown.Add(key);

		/// <summary>The GUI button with that text is clicked in the next frame.</summary>
		public static void Click(string text) => clicked = text;

		/// <summary>An object kept out of the scene: not updated, not found; its clones are scene objects.</summary>
		public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

		/// <summary>Empties the scene (with OnDisable and OnDestroy), time, input, ads and PlayerPrefs in memory.</summary>
		public static void Reset()
		{
			Scene.doomed.Clear();
			Scene.levelToLoad = null;
			Scene.objects.Where(g => g.transform.parent == null).ToList().ForEach(Scene.Kill);
			Scene.behaviours.Clear();
			Physics.Reset();
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.frameTouches = new Touch[0];
			Input.keysDown.Clear();
			Input.mouseDown = Input.mouseUp = false;
			clicked = null;
			Drawn.Clear();
			PlayerPrefs.DeleteAll();
			Advertisements.Advertisement.Reset();
			Application.loadedLevelName = string.Empty;
		}
	}
}
