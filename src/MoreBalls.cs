/*
 * When a ball hits this can, it plays a sound, spawns particles, adds an extra ball 5 units above
 * the spawn point and removes itself from the cans.
 */
using UnityEngine;

public class MoreBalls : MonoBehaviour {

	public GameObject obj_particles_prefab;
	public int z_offset;
	public AudioClip audio_acid;

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Ball")
		{
			Camera.main.GetComponent<AudioListener>().audio.PlayOneShot(audio_acid);

			Instantiate(obj_particles_prefab, transform.position - new Vector3(0, -0.7f, z_offset), Quaternion.identity);

			GameLogic.instance.CreateNewBall( 1 );
			GameLogic.instance.l_cans.Remove(gameObject);
			Destroy(gameObject);
		}
	}

}
