/*
 * Drifts the object toward a target picked at random from t_target_pos, and picks another target
 * once it comes within 0.7 units.
 */
using UnityEngine;

public class LevitationEffect : MonoBehaviour
{
	public float movement_speed;

	public Transform [] t_target_pos;

	Transform current_target;


	void Start ()
	{
		Select();
	}

	void Select ()
	{
		// With int arguments Random.Range excludes the upper bound, so any index can come up,
		// including the current target again; an empty array throws here.
		current_target = t_target_pos[ Random.Range(0, t_target_pos.Length) ];
	}
	
	void Update ()
	{
		// Covers 1% of the remaining distance each frame, so the object slows as it nears the
		// target and its speed follows the frame rate.
		transform.position = Vector3.Lerp(transform.position, current_target.position, 0.01f);

		if(Vector3.Distance(transform.position, current_target.position) < 0.7f)
		{
			Select();
		}
	}
}
