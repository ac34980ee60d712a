/*
 * Switches between the in-game, win and game-over panels, records the best star count for the
 * current scene, and loads the next numbered level. Start takes the level number from the scene
 * name, and PlayNextLevel later increments it. ShowWinStars0 to ShowWinStars3 are parameterless
 * entry points to ShowWinStars.
 */
using UnityEngine;

public class TUIManager : MonoBehaviour
{
	public GameObject go_ui_gameover;
	public GameObject go_ui_win;
	public GameObject go_ui_ingame;
	public GameObject [] win_stars;

	int i_stars = 0;

	public bool useLoaderForLevelLoading;

	int level_number;

	void Start ()
	{
		// A scene named "Level_03" splits into "Level" and "03", which gives 3; a name without an
		// underscore followed by a number throws here.
		level_number = int.Parse(Application.loadedLevelName.Split('_')[1]);

		ShowInGame();

	}
	
	void Update ()
	{
	
	}


	public void ShowWinStars0 ()
	{
		ShowWinStars(0);
	}

	public void ShowWinStars1 ()
	{
		ShowWinStars(1);
	}

	public void ShowWinStars2 ()
	{
		ShowWinStars(2);
	}

	public void ShowWinStars3 ()
	{
		ShowWinStars(3);
	}



	public void ShowWinStars (int _stars)
	{
		i_stars = _stars;

		HideAll();

		go_ui_win.SetActive(true);


		//save data
		int old_stars = PlayerPrefs.GetInt("stars_"+Application.loadedLevelName, 0);
		// Only a higher count replaces the stored one: a stored 2 and a new 1 keep 2. The key goes
		// straight to PlayerPrefs, without the TPlayerPrefs prefix.
		if(i_stars > old_stars)
		{
			old_stars = i_stars;
		}
		
		PlayerPrefs.SetInt("stars_" + Application.loadedLevelName, old_stars); //niveau + nbr etoiles



		// The sprites show the stored best, not this run's count: with three stars and a best of
		// 2, indices 0 and 1 get "win_star_full" and index 2 gets "win_star_empty".
		for(int i=0; i<win_stars.Length; i++)
		{
			string sprite = string.Empty;
			if(i+1 <= old_stars)
				sprite = "win_star_full";
			else
				sprite = "win_star_empty";

			win_stars[i].GetComponent<tk2dSprite>().SetSprite(sprite);
		}
	}


	public void ShowLose ()
	{
		HideAll();
		go_ui_gameover.SetActive(true);
	}


	public void ShowInGame ()
	{
		HideAll();
		go_ui_ingame.SetActive(true);
	}




	/// <summary>
	/// Each Show method calls this first, so exactly one of the three panels is active afterwards.
	/// </summary>
	private void HideAll ()
	{
		go_ui_gameover.SetActive(false);
		go_ui_ingame.SetActive(false);
		go_ui_win.SetActive(false);
	}



	public void PlayNextLevel ()
	{
		level_number++;

		// Level 3 becomes "Level_04"; the "00" format pads to two digits, and level 10 gives
		// "Level_10".
		string level_name = "Level_" + level_number.ToString("00");
		TLevelLoader.LoadLevel(level_name, useLoaderForLevelLoading);
	}
}
