/*
 * Runs the main menu scene. On start it applies the saved sound setting to the main camera's
 * listener, slides the title down and moves the two buttons apart sideways. Its other methods
 * switch scenes or mark every level unlocked in PlayerPrefs.
 */
using UnityEngine;

public class TMainMenu : MonoBehaviour {

    public GameObject obj_title;

    public GameObject obj_button_1;
    public GameObject obj_button_2;

    public float f_time;
    public float f_offset_title;
    public float f_offset_buttons;

	// Use this for initialization
	void Start () {
        AudioListener cams_audio = Camera.main.GetComponent<AudioListener>();
        // A key that has never been saved counts as sound on.
        if (PlayerPrefs.GetInt("sound_enabled", 1) == 1)
        {
            cams_audio.enabled = true;
        }
        else
        {
            cams_audio.enabled = false;
        }
        

        iTween.MoveTo(obj_title, new Vector3(obj_title.transform.position.x, 
                                             obj_title.transform.position.y - f_offset_title,
                                             obj_title.transform.position.z), f_time);

        // Button one moves right and button two moves left by the same offset over f_time seconds.
        iTween.MoveTo(obj_button_1, new Vector3(obj_button_1.transform.position.x + f_offset_buttons,
                                                obj_button_1.transform.position.y, 
                                                obj_button_1.transform.position.z), f_time);

        iTween.MoveTo(obj_button_2, new Vector3(obj_button_2.transform.position.x - f_offset_buttons,
                                                obj_button_2.transform.position.y, 
                                                obj_button_2.transform.position.z), f_time);
	}

    private void GoGame()
    {
        Application.LoadLevel("SelectLevel");
    }

    private void GoAchiev()
    {
        Application.LoadLevel("HowScreen");    
    }

    /// <summary>
    /// Loads whatever scene name is passed in.
    /// </summary>
    public void LoadLevel(string _level_name)
    {
        Application.LoadLevel(_level_name);
    }

    /// <summary>
    /// Writes the same Level_n_Unlocked keys that the level list reads, turning them all on.
    /// </summary>
    public void UnlockAll()
    {
        // i runs from 0 to 124, so the level numbers are 1 to 125.
        for (int i = 0; i < 125; i++)
        {
            int level = i + 1;
            string s_scene_name = "Level_" + level;
            PlayerPrefs.SetInt(s_scene_name + "_Unlocked", 1);
        }       
    }

}
