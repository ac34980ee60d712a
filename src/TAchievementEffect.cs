/*
 * Shows a banner for each unlocked achievement, one at a time. Unlock events queue up, and each
 * banner slides down, waits, slides back, then takes the next entry from the queue. b_showing
 * blocks a new slide while one is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TAchievementEffect : MonoBehaviour
{
	public GameObject go_effect_container;
	Queue<TAchievement> q_waiting_to_show;
	public tk2dTextMesh text_title;
	public float y_movement ;
	public float time_showing ;

	bool b_showing;
	void Start() 
	{
		TAchievementsManager.Instance.OnAchievementUnlock += EffectUnlock;
		q_waiting_to_show = new Queue<TAchievement>();
		b_showing = false;
	}
	void EffectUnlock(TAchievement _ach)
	{
		q_waiting_to_show.Enqueue(_ach);
		ShowEffect();
	}
	void ShowEffect()
	{
		if(b_showing) return;
		if(q_waiting_to_show.Count == 0) return;

		TAchievement ach_to_show = q_waiting_to_show.Dequeue();
		text_title.text = ach_to_show.s_title;
		text_title.Commit();
		b_showing = true;

		// iTween calls GoBack by name on this object when the slide ends; the delay that GoBack
		// passes, time_showing, is how long the banner stays down.
		iTween.MoveBy( go_effect_container, iTween.Hash(
		"y",-y_movement,
		"time", 0.5f,
		"oncomplete","GoBack",
		"oncompletetarget",gameObject,
		"islocal", true));
	}
	void GoBack()
	{
		iTween.MoveBy( go_effect_container, iTween.Hash(
		"y", y_movement,
		"time", 0.5f,
		"oncomplete","OnFinish",
		"oncompletetarget",gameObject,
		"delay",time_showing,
		"islocal", true));
	}
	void OnFinish()
	{
		b_showing = false;
		ShowEffect();
	}



	void Update()
	{
		if(Input.GetKeyDown(KeyCode.A))
		{
			Jump();
		}
	}

	void Jump()
	{
		Debug.Log("lalala");
		TAchDispacher_Int.RegisterEvent_Increment("JUMP");
	}
}
