/*
 * Shows the end-of-level and pause panels on the UI camera, plays win or lose music through the
 * main camera's AudioSource, and records stars and unlocks in PlayerPrefs. Other scripts reach it
 * through the static instance set in Awake. The win and lose panels are both named FinishPanel, so
 * only the first result in a level creates a panel. Either result first removes an open pause
 * panel and restores the time scale.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {
	
	public static UIManager instance;
	public GameObject obj_finalWinPanel;
	public GameObject obj_finalLosePanel;
	public GameObject obj_pausePanel;
	public int LEVELOFFSET;
	
	
	public AudioClip win_music;
	public AudioClip lose_music;
	
	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		// Gap between build index and level number, which SaveLevel uses to name the next level.
		LEVELOFFSET = 3;
	}
	
	public void YouLose()
	{
		Camera.main.GetComponent<AudioSource>().clip = lose_music;
		Camera.main.GetComponent<AudioSource>().Play();
		
		CreateLosePanel("You Lose!",Color.red);
	}
	
	public void YouWin(int _balls)
	{
		Camera.main.GetComponent<AudioSource>().clip = win_music;
		Camera.main.GetComponent<AudioSource>().Play();
		int	l_stars = 0;
		// Remaining balls map to stars: 2 or more give 3, 1 gives 2, and 0 gives 1. A negative
		// count leaves 0.
		if(_balls >= 2){
			l_stars = 3;
		}else if (_balls == 1){
			l_stars = 2;
		}else if (_balls == 0){
			l_stars = 1;
		}
		
		// Saving happens before the FinishPanel check, so it runs even when a finish panel already
		// exists.
		SaveLevel(Application.loadedLevelName,l_stars);
		CreateWinPanel("You Win!",l_stars,Color.green);
	}
	
	
	void CreateWinPanel(string _text, int _stars, Color _color)
	{	
		if(GameObject.Find("PausePanel") != null)
		{
			// Time scale is set back to 1 before the pause panel is replaced, so the level does
			// not stay slowed or stopped.
			Time.timeScale = 1.0f;
			Destroy(GameObject.Find("PausePanel").gameObject);
		}
		
		if(!GameObject.Find("FinishPanel")){
			if(GameObject.Find("btnPAUSE") != null){
				Destroy(GameObject.Find("btnPAUSE").gameObject);
			}

			Camera cam = GameObject.Find("UICamera").camera;
			// The panel is placed 4 units from the UI camera along world Z and parented to it so
			// it moves with that camera.
			GameObject panel = Instantiate(obj_finalWinPanel, cam.transform.position + new Vector3(0,0,4), Quaternion.identity) as GameObject;
			panel.name = "FinishPanel";
			panel.transform.parent = cam.transform;
			
			tk2dButton backMenu = panel.transform.FindChild("BackMenu").GetComponent<tk2dButton>();
			// Each button is pointed at the UI camera that renders this panel.
			backMenu.viewCamera = cam;
			tk2dButton nextLevel = panel.transform.FindChild("NextLevel").GetComponent<tk2dButton>();
			nextLevel.viewCamera = cam;


			PanelTween tween = panel.GetComponent<PanelTween>();
			// The earned star count is handed to the panel's tween component.
			tween.Active(_stars);
		}
	}
	
	
	void CreateLosePanel(string _text, Color _color)
	{
		if(GameObject.Find("PausePanel") != null)
		{
			Time.timeScale = 1.0f;
			Destroy(GameObject.Find("PausePanel").gameObject);
		}
		if(!GameObject.Find("FinishPanel")){
			if(GameObject.Find("btnPAUSE") != null){
				Destroy(GameObject.Find("btnPAUSE").gameObject);
			}

			Camera cam = GameObject.Find("UICamera").camera;
			GameObject panel = Instantiate(obj_finalLosePanel, cam.transform.position + new Vector3(0,0,4), Quaternion.identity) as GameObject;
			panel.name = "FinishPanel";
			panel.transform.parent = cam.transform;
			
			tk2dButton backMenu = panel.transform.FindChild("BackMenu").GetComponent<tk2dButton>();
			backMenu.viewCamera = cam;
			tk2dButton backLevel = panel.transform.FindChild("RetryLevel").GetComponent<tk2dButton>();
			backLevel.viewCamera = cam;
	  	}
	}
	
	public void SaveLevel(string _levelname, int _stars)
	{
		// A missing key reads as 0, so the first win always stores its stars, and later runs can
		// only raise the best.
		if(PlayerPrefs.GetInt(_levelname + "_stars") < _stars)
		{
			PlayerPrefs.SetInt(_levelname + "_stars", _stars);
		}
		
		PlayerPrefs.SetInt(_levelname + "_Unlocked", 1);
		// Level_125 is treated as the last level, so it unlocks nothing further.
		if(_levelname != "Level_125"){
			// Next level name comes from the loaded build index. With LEVELOFFSET 3, build index 5
			// gives 5 - 3 + 1 = 3, unlocking Level_3.
			string l_level = "Level_" + (Application.loadedLevel - LEVELOFFSET + 1) ;
			PlayerPrefs.SetInt(l_level + "_Unlocked", 1);
		}


	}
	
	public void Pause()
	{
		//::: UI  ELEMENTS
		// panel
		if(!GameObject.Find("PausePanel")){
			Camera cam = GameObject.Find("UICamera").camera;
			GameObject panel = Instantiate(obj_pausePanel, cam.transform.position + new Vector3(0,0,4), Quaternion.identity) as GameObject;
			panel.name = "PausePanel";
			panel.transform.parent = cam.transform;
			
			
			// The buttons sit under a child named Panel, and each is bound to the UI camera like
			// the finish panel buttons.
			tk2dButton playBtn = panel.transform.FindChild("Panel").transform.FindChild("btnplay").GetComponent<tk2dButton>();
			playBtn.viewCamera = cam;
			tk2dButton replayBtn = panel.transform.FindChild("Panel").transform.FindChild("btnreplay").GetComponent<tk2dButton>();
			replayBtn.viewCamera = cam;
			
			tk2dButton menuBtn = panel.transform.FindChild("Panel").transform.FindChild("btnmenu").GetComponent<tk2dButton>();
			menuBtn.viewCamera = cam;
			
			tk2dButton soundBtn = panel.transform.FindChild("Panel").transform.FindChild("btnsound").GetComponent<tk2dButton>();
			soundBtn.viewCamera = cam;
		}
	}
}
