/*
 * Pushes this object's rigidbody along world X by i_force every five seconds, starting
 * immediately.
 */
using UnityEngine;


public class BallForce : MonoBehaviour {
	
	public float i_force;
	public ForceMode mode;
	
	// Use this for initialization
	void Start () {
		InvokeRepeating("ForceBall",0,5);
	}
	
	void ForceBall()
	{
		rigidbody.AddForce(new Vector3(i_force,0,0),mode);	
	}
}
