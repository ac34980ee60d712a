/*
 * Fills in one entry of a level list and loads that level's scene when clicked, but only if it is
 * unlocked. SetUp must run before OnClick, because OnClick reads the scene name that SetUp stores.
 */
using UnityEngine;

public class TLevelFromList :  MonoBehaviour 
{

	public int levelNumber;
	[HideInInspector]
	public int starsNumber;
	public bool loadWithLoader;
	public tk2dTextMesh text_title;
	public tk2dSprite[] stars;
	public tk2dSprite back;
	
	private string levelNameScene;
	
	public void SetUp(string _name, int _stars_earned, string _scene_name, bool _level_unlock) {
		text_title.text = _name;
		levelNameScene = _scene_name;
		for (int i = 0; i < stars.Length; i++) {
			// Star i is golden when i + 1 is at most the stars earned, so with 2 earned and three
			// stars the entry shows golden, golden, black.
			string theSprite = (i + 1 <= _stars_earned) ? "stargolden" : "blackstar";
			if (theSprite == "stargolden") {
				stars[i].GetComponent<tk2dSprite>().SetSprite(theSprite);
			} else {
				stars[i].GetComponent<tk2dSprite>().SetSprite("blackstar");
			}

		}
		if (_level_unlock) {
			back.SetSprite("barril_gris");
		} else {
			back.SetSprite("barril_relleno");
		}
	}
	
	public void OnClick() {
		// A missing key reads as 0, so the level counts as locked.
		int v = PlayerPrefs.GetInt(levelNameScene + "_Unlocked", 0);
		bool u = v != 0;
		if (u) {
			Debug.Log(levelNameScene);
			TLevelLoader.LoadLevel(levelNameScene, loadWithLoader);
		}
	}
}
