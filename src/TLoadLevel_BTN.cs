/*
 * Loads levelName through TLevelLoader when clicked, or reloads the current scene when
 * reloadThisScene is set.
 */
using UnityEngine;

public class TLoadLevel_BTN : MonoBehaviour
{
	public string levelName;
	public bool useLoadingScreen;

	public bool reloadThisScene = false;


	public void OnClick()
	{
		if(reloadThisScene)
		{
			// This overwrites the serialized field, so levelName keeps the current scene name
			// after the click.
			levelName = Application.loadedLevelName;
		}

		TLevelLoader.LoadLevel(levelName, useLoadingScreen);
	}
}
