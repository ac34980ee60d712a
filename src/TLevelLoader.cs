/*
 * Loads scenes directly, or through a loading screen that waits simulated_delay seconds before
 * loading the stored target.
 */
using UnityEngine;

public class TLevelLoader : MonoBehaviour 
{
	public int simulated_delay;
	void Start () 
	{
		this.Invoke("MakeLoad",simulated_delay);
	}

	void MakeLoad()
	{
		Application.LoadLevel(PlayerPrefs.GetString("tlevel_loader_level_to_load"));
	}

	public static void LoadLevel(string _name, bool _with_loader = false)
	{
		if(_with_loader)
		{
			// The target name is carried across the scene change in PlayerPrefs.
			PlayerPrefs.SetString("tlevel_loader_level_to_load", _name);
			Application.LoadLevel("level_loader_screen");
		}
		else
		{
			Application.LoadLevel(_name);
		}
	}
}
