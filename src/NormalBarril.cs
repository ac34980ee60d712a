/*
 * Marks a barrel as damaged on its first ball hit by playing a sound, spawning particles and
 * swapping in the damaged mesh; later hits do nothing.
 */
using UnityEngine;

public class NormalBarril : MonoBehaviour
{
	public AudioClip audio_hit;
	public GameObject obj_particles_prefab;
	public Mesh m_barril_destroy;
	public int z_offset;
	bool b_damaged;
	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Ball" && b_damaged == false)
		{
			Camera.main.GetComponent<AudioListener>().audio.PlayOneShot(audio_hit);
			b_damaged = true;
			Instantiate(obj_particles_prefab, transform.position - new Vector3(0, 0, z_offset), Quaternion.identity);
			GetComponent<MeshFilter>().mesh = m_barril_destroy;
		}
	}
}
