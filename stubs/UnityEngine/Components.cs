// Stand-in for the Unity engine's camera, rendering and audio components. Nothing is drawn; a sound
// that plays prints its clip's name, unless the main camera's AudioListener is off.
using System;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Looks along +z; the screen is 800 x 600 pixels, its centre on the camera's axis, 100 pixels a unit.
	/// </summary>
	public class Camera : Behaviour
	{
		const float PixelsPerUnit = 100;
		static readonly Vector3 ScreenCentre = new Vector3(400, 300, 0);

		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main => Scene.objects.Where(g => g.Live && g.tag == "MainCamera")
			.SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 offset = (position - ScreenCentre) / PixelsPerUnit;
			return transform.position + new Vector3(offset.x, offset.y, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 offset = position - transform.position;
			return ScreenCentre + new Vector3(offset.x * PixelsPerUnit, offset.y * PixelsPerUnit, offset.z);
		}

		public Ray ScreenPointToRay(Vector3 position) =>
			new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1);
	}

	public class Mesh : Object
	{
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class GUIText : Behaviour
	{
		public Material material = new Material();
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play() => Sound(clip);

		public void PlayOneShot(AudioClip clip) => Sound(clip);

		static void Sound(AudioClip clip)
		{
			AudioListener listener = Camera.main?.GetComponent<AudioListener>();
			if (clip != null && listener != null && listener.enabled) Console.WriteLine("[sound] " + clip.name);
		}
	}
}
