/*
 * Rotates the object every frame by rotations_speeds, read as degrees per second on each axis.
 */
using UnityEngine;

public class AutoRotation : MonoBehaviour
{
	public Vector3 rotations_speeds;

	void Start ()
	{
	
	}
	
	void Update ()
	{

		// Scaling by deltaTime keeps the spin rate the same whatever the frame rate.
		transform.Rotate(rotations_speeds * Time.deltaTime);
	}
}
