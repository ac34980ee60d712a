/*
 * Builds a scrollable level-select grid when the scene starts. It clones a template level
 * container once per level, lays the clones out in rows grouped into worlds of 25, and puts a
 * titled bar at the top of each world. Each clone is then filled from the stars and unlock flag
 * saved in PlayerPrefs. CreateBar shares the world counter and uses the template's parent and
 * position, so it must run before Start destroys the template.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class TLevelsList : MonoBehaviour {
	public TLevelFromList levelContainerPrefab;

	public tk2dUIScrollableArea scrollArea;

	public int	levelsQuantity;
    public bool useBasicName;
    public string[] namesForLevels;

	public Vector3 elementOffsets;

	public int elementPerRow;

	public bool diferentiateCompleted;
	public bool useLockedLevels;

	public GameObject obj_title;
	public GameObject obj_button;

    public GameObject obj_bar_world;

    public float f_time;
    public int i_offset;

    private float y_world_offzet;
    /// <summary>
    /// Starts at 1 and goes up by one on each CreateBar call, so bars are numbered in the order
    /// they are created.
    /// </summary>
    private int i_world = 1;
	// Use this for initialization
	void Start () {
		Advertisement.Show(null, null);
        AudioListener cams_audio = Camera.main.GetComponent<AudioListener>();
        // Sound counts as on when the key has never been saved.
        if (PlayerPrefs.GetInt("sound_enabled", 1) == 1)
        {
            cams_audio.enabled = true;
        }
        else
        {
            cams_audio.enabled = false;
        }

        // The title slides down and the button slides up by i_offset units over f_time seconds.
        iTween.MoveTo(obj_title, obj_title.transform.position - new Vector3(0f, i_offset, 0f), f_time);
        iTween.MoveTo(obj_button, obj_button.transform.position + new Vector3(0f, i_offset, 0f), f_time);
        int elements_per_world = 25;
        // Integer division: a levelsQuantity of 60 gives 2 worlds, so only 50 containers are built
        // and any remainder under 25 is left out.
        int worlds_quantity = levelsQuantity / elements_per_world;
        float y_offset = 0;
        int level = 0;
        // The first world's bar sits level with the first row, at a y offset of 0.
        CreateBar(0);
        for (int w = 0; w < worlds_quantity; w++)
        {
            // Each world starts 10 rows below the previous one, so w = 2 with elementOffsets.y = 1
            // gives a y_offset of 20.
            y_offset = elementOffsets.y * 9 * w + elementOffsets.y * w;
            for (int i = 0; i < elements_per_world; i++)
            {
                level++;
                TLevelFromList levelContainerInstance = Instantiate(levelContainerPrefab) as TLevelFromList;
                // With an elementPerRow of 5, i = 7 lands in row 1, column 2.
                int i_column = i % elementPerRow;
                int i_row = i / elementPerRow;
                // Clones take the template's parent and start from its local position, so where
                // the template is placed sets the grid's origin.
                levelContainerInstance.transform.parent = levelContainerPrefab.transform.parent;
                levelContainerInstance.transform.localPosition = levelContainerPrefab.transform.localPosition;

                float tot_y = -elementOffsets.y * i_row - y_offset;

                levelContainerInstance.transform.localPosition += new Vector3(elementOffsets.x * i_column,
                                                                                     tot_y,
                                                                                     0);

                // Levels 26, 51, 76 and 101 are the first levels of worlds two to five, and each
                // of their bars is placed at that level's row height.
                switch (level)
                {
                    case 26:
                        CreateBar(tot_y);
                        break;
                    case 51:
                        CreateBar(tot_y);
                        break;
                    case 76:
                        CreateBar(tot_y);
                        break;
                    case 101:
                        CreateBar(tot_y);
                        break;
                }

                string s_level = "Level " + level;
                string s_scene_name = "Level_" + level;
                int i_stars = PlayerPrefs.GetInt(s_scene_name + "_stars", 0);

                bool unlocked = PlayerPrefs.GetInt(s_scene_name + "_Unlocked", 0) != 0;
                // Level 1 always shows as unlocked, whatever the saved data says.
                if (s_scene_name == "Level_1") unlocked = true;
                
                levelContainerInstance.SetUp(s_level, i_stars, s_scene_name, unlocked);
            }
        }
        PlayerPrefs.SetInt("Level_1_Unlocked", 1);
        // The length is measured only after all containers and bars exist, so scrolling covers the
        // whole grid.
        scrollArea.ContentLength = scrollArea.MeasureContentLength();

        // The template is removed last because CreateBar and every clone read its parent and
        // position.
        Destroy(levelContainerPrefab.gameObject);
	}

    /// <summary>
    /// Places one world bar under the template's parent, 0.4 to the right and 0.3 above the given
    /// y. It writes "World n" into the child named worldtitle and then moves the world counter on.
    /// </summary>
    public void CreateBar(float _y_off)
    {
        float off = .3f;
        GameObject bar_world = Instantiate(obj_bar_world) as GameObject;
        bar_world.transform.parent = levelContainerPrefab.transform.parent;
        bar_world.transform.localPosition = levelContainerPrefab.transform.localPosition + new Vector3(.4f, _y_off + off, 0);
        bar_world.transform.FindChild("worldtitle").GetComponent<tk2dTextMesh>().text = "World " + i_world;
        i_world++;
    }
	
}
