/*
 * Runs one level. It spawns the starting balls, collects the scene's cans, turns touches or mouse
 * clicks into ball selection, and decides win or loss from the ball and can lists that other
 * scripts shrink. The static instance is set in Awake so those scripts can reach the shared lists
 * and counters. State moves from PLAYING to FINISH when balls run out, and to NOTHING on a win or
 * after the delayed loss.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class GameLogic : MonoBehaviour 
{
	public enum STATE
	{
		PLAYING,
		FINISH,
		NOTHING
	}
	
	public static GameLogic instance;
	public List<GameObject> l_cans;
	public List<GameObject> l_balls;
	public Transform v_spawn_point;
	public List<GameObject> obj_ball_prefab;
	public int i_balls_count;
	public int i_total_final_balls;
	public GameObject obj_selected_ball;
	bool b_is_mobile;
	public STATE current_game_state;

	void Awake ()
	{
		instance = this;				 	
		b_is_mobile = true;
	}

	void Start ()
	{
		// Counts levels down to an ad: a stored 3 becomes 2, while a stored 0 shows an ad and
		// draws a new count from 5 to 17.
		int random_ads = PlayerPrefs.GetInt("random_ads", Random.Range(5, 18));
		if (random_ads <= 0)
		{
			PlayerPrefs.SetInt("random_ads", Random.Range(5, 18));
			Advertisement.Show(null, null);
		}
		else
		{
			PlayerPrefs.SetInt("random_ads", random_ads - 1);
		}

		AudioListener audio = Camera.main.GetComponent<AudioListener>();
		if (PlayerPrefs.GetInt("sound_enabled", 1) == 1)
		{
			audio.enabled = true;
		}
		else
		{
			audio.enabled = false;
		}

		for (int i = 0; i < i_balls_count; i++)
		{
			CreateNewBall(i);
		}

		GameObject[] cans = GameObject.FindGameObjectsWithTag("ObjectCan");
		foreach (GameObject item in cans)
		{
			l_cans.Add(item);
		}

		current_game_state = STATE.PLAYING;
	}

	void Update ()
	{		
		switch (current_game_state)
        {
			case STATE.PLAYING:
				PlayingGame();
				break;
			case STATE.FINISH:
				FinishGame();
				break;
			default:
				break;
        }
	}

	void FinishGame ()
	{
		// While the delayed loss is pending, clearing the last can still counts as a win and
		// cancels the loss.
		if (i_total_final_balls >= 0 && l_cans.Count <= 0)
		{
			// SI GANA!!
			CancelInvoke("LoseGame");
			UIManager.instance.YouWin(i_total_final_balls);
			current_game_state = STATE.NOTHING;
			Debug.Log("Ganaste");
		} 
	}

	void PlayingGame()
	{
		// Only for mobile
		if (b_is_mobile)
		{
			Touch[] touches = Input.touches;
			foreach (Touch touch in touches)
			{
				if (touch.phase == TouchPhase.Began)
				{
					TouchBegan(touch.position);
				}
				if (touch.phase == TouchPhase.Ended)
				{
					obj_selected_ball = null;
				}
			}
		}
		else // Only for tests
		{
			if (Input.GetMouseButtonDown(0))
			{
				TouchBegan(Input.mousePosition);
			}
			if (Input.GetMouseButtonUp(0))
			{
				obj_selected_ball = null;
			}
			if (Input.GetKeyDown(KeyCode.Space))
			{
				// Para testear poder
				CreateNewBall(1);
			}
		}

		
		
		// SI PIERDE!!
		if (l_balls.Count <= 0 && l_cans.Count > 0)
		{
			// The loss waits 3 seconds, and during that time FinishGame can still declare a win if
			// the cans run out.
			current_game_state = STATE.FINISH;
			Invoke("LoseGame", 3);			
		} 
		else if (l_balls.Count >= 0 && l_cans.Count <= 0)
		{
			// SI GANA!!
			CancelInvoke("LoseGame");
			UIManager.instance.YouWin(i_total_final_balls);
			current_game_state = STATE.NOTHING;
			Debug.Log("Ganaste");
		} 
	}


	public void CreateNewBall (int _index)
	{		
		// Each index raises the spawn point by 5 units: index 2 spawns at the spawn point plus (0,
		// 10, 0).
		GameObject new_ball = Instantiate(obj_ball_prefab[Random.Range(0, obj_ball_prefab.Count)], v_spawn_point.position - new Vector3(0, (-5 * _index), 0), Quaternion.identity) as GameObject;
		l_balls.Add(new_ball);

		// Every created ball, including the extras added by MoreBalls, raises the final-ball count
		// that YouWin receives.
		i_total_final_balls ++;
	}

	void LoseGame ()
	{
		UIManager.instance.YouLose();
		current_game_state = STATE.NOTHING;
		Debug.Log("Perdiste!");
	}

	void TouchBegan (Vector3 _position) {
		Ray ray = Camera.main.ScreenPointToRay(_position);
		RaycastHit hit;
		// A ball is selected only if it is the first collider the ray hits, so any other collider
		// in front of it blocks selection.
		if (Physics.Raycast(ray, out hit, Mathf.Infinity))
		{
			if (hit.collider.tag == "Ball")
			{
				obj_selected_ball = hit.collider.gameObject;
				obj_selected_ball.GetComponent<DragBall>().SelectMe();
			}
		}
	}

	public void BackMenu ()
	{
		if (current_game_state == STATE.PLAYING)
		{			
        	Application.LoadLevel("SelectLevel");
		}
	}

	public void PauseMenu ()
	{
		UIManager.instance.Pause(); 
	}
}
