/*
 * Turns a barrel into an explosion when a ball hits it. The barrel hides itself, spawns effects
 * and adds a trigger sphere that pushes nearby cans and balls. After a delay it destroys itself
 * and the effect.
 */
using UnityEngine;

public class Explosive : MonoBehaviour 
{
	public AudioClip audio_explotion;
	public float f_exp_force;
	public float f_exp_radius;
	public float f_time_destroy;
	public int z_offset;
	public GameObject obj_particles_prefab;
	public GameObject obj_destroy_prefab;
	GameObject new_exp;

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Ball")
		{
			Camera.main.GetComponent<AudioListener>().audio.PlayOneShot(audio_explotion);
			GameLogic.instance.l_cans.Remove(gameObject);
			renderer.enabled = false;
			transform.FindChild("BarrelCollider").GetComponent<MeshCollider>().enabled = false;

			// Efecto
			Instantiate(obj_particles_prefab, transform.position - new Vector3(0, -0.7f, z_offset), Quaternion.identity);
			// Only the first destroy effect is stored in new_exp, which Destroy removes along with
			// the barrel.
			if (new_exp == null)
			{
				new_exp = Instantiate(obj_destroy_prefab, transform.position, Quaternion.identity) as GameObject;
			}
			Explotion();
		}
	}

	void Explotion ()
	{
		Debug.Log("Explote!");
		SphereCollider sp_col = gameObject.AddComponent<SphereCollider>();
		sp_col.radius = 1;
		sp_col.isTrigger = true;
		// Invoke calls the parameterless Destroy method below by name, not the Object.Destroy
		// overload.
		Invoke("Destroy", f_time_destroy);
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "ObjectCan" || other.gameObject.tag == "Ball")
		{
			other.rigidbody.AddExplosionForce(f_exp_force, transform.position, f_exp_radius, 3);
		}
	}

	void Destroy ()
	{
		Destroy(new_exp);
		Destroy(gameObject);
	}
}
