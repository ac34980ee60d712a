/*
 * Runs the how-to-play intro. It applies the saved sound setting, then tweens the title down and
 * the arrow up, and moves the hand once the arrow finishes.
 */
using UnityEngine;

public class HowPlay : MonoBehaviour {
	
	public GameObject obj_arrow;
	public GameObject obj_hand;
	public GameObject obj_title;
	public Transform t_point;
	public float f_time;
	
	
	void Start () {
		AudioListener audio = Camera.main.GetComponent<AudioListener>();
		// A missing sound_enabled key counts as on because the default is 1.
		if(PlayerPrefs.GetInt("sound_enabled",1) == 1)
		{
			audio.enabled = true;
		}else{
			audio.enabled = false;
		}
		Explain();
		
	}
	
	void Explain()
	{
		iTween.MoveTo(obj_title, obj_title.transform.position - new Vector3(0,5,0), f_time);
		// The arrow takes half of f_time, and its oncomplete calls MoveHand on this GameObject, so
		// the hand starts only after the arrow stops.
		iTween.MoveTo(obj_arrow, iTween.Hash("from",obj_arrow.transform.position,"to",obj_arrow.transform.position+new Vector3(0,5,0),"time",f_time/2,"oncomplete","MoveHand","oncompletetarget",this.gameObject));
	}
	
	void MoveHand()
	{
		iTween.MoveTo(obj_hand,t_point.position,f_time);
	}
	
	void GoMenu()
	{
		Application.LoadLevel("MainScreen");
	}
}
