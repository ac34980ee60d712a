/*
 * Plays a clip through the main camera whenever an object tagged Ball collides with this one.
 */
using UnityEngine;

public class HitSound : MonoBehaviour {
	
	public AudioClip sound;
	
	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.tag == "Ball")
		{
			Camera.main.GetComponent<AudioListener>().audio.PlayOneShot(sound);
		}
	}
}
