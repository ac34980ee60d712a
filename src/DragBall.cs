/*
 * Launches a selected ball once toward a target point. A swipe longer than the length range gives
 * a stronger impulse with electric effects, and the sphere collider is switched off briefly during
 * the launch.
 */
using UnityEngine;

public class DragBall : MonoBehaviour
{
	public GameObject obj_test_prefab;
	public AudioClip ac_power_shot;
	public AudioClip ac_drag;
	public int i_force;
	public bool b_selected;
	bool b_on_shoot;
	int i_length_range;
	public GameObject obj_electric;
	public GameObject obj_electric_ground;
	public GameObject obj_electric_flash;
	public Material power_material;

	void Start()
	{
		i_length_range = 250;
		obj_electric.SetActive( false );
	}

	public void SelectMe () 
	{
		GameLogic.instance.obj_selected_ball = this.gameObject;
		b_selected = true;
	}
	
	/// <summary>
	/// Runs only for a selected ball not yet shot, so each ball launches once; it also uses up one
	/// counted final ball, but never takes that count below zero.
	/// </summary>
	public void ShootMe (Vector3 _target_pos, float _length, Vector3 _swipeDir) 
	{
		if (b_selected && b_on_shoot == false)
		{
			if (GameLogic.instance.i_total_final_balls > 0)
			{
				GameLogic.instance.i_total_final_balls--;
			}

			Camera.main.GetComponent<AudioListener>().audio.PlayOneShot(ac_drag);
			// aqui empieza el procedimiento
			b_on_shoot = true;
			GetComponent<SphereCollider>().enabled = false;
			// A length of exactly 250 matches neither branch and keeps the current i_force value.
			if (_length > i_length_range)
			{
				Camera.main.GetComponent<AudioListener>().audio.PlayOneShot(ac_power_shot);
				Instantiate(obj_electric_ground, transform.position, Quaternion.identity);
				Instantiate(obj_electric_flash, transform.position, Quaternion.identity);
				renderer.material = power_material;
				obj_electric.SetActive( true );
				i_force = 125;
			}
			else if (_length < i_length_range)
			{
				i_force = 75;
			}
			rigidbody.constraints = RigidbodyConstraints.None;
			// The impulse scales with distance to the target: a target 2 units away at force 75
			// gives an impulse of magnitude 150.
			Vector3 _force =  _target_pos - transform.position;
			rigidbody.AddForce(_force * i_force, ForceMode.Impulse);
			// Invoke looks the method up by name, so this string must match ActieCollider exactly.
			Invoke("ActieCollider", 0.1f);
		}
	}

	void ProjectForce (Vector3 _target_pos, Vector3 _rail_dir) 
	{
		// Force
		Vector3 _force =  _target_pos - transform.position;
		// Si agrego mas restriccion a los ejes quiza no sea en la direcion exacta.
		Vector3 _effective = Vector3.Project(_force, _rail_dir);
		rigidbody.AddForce(_effective * i_force);
	}

	void ActieCollider ()
	{
		GetComponent<SphereCollider>().enabled = true;
	}
}
