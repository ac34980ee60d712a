/*
 * A component whose Start and Update callbacks have empty bodies.
 */
using UnityEngine;

public class dfdfdfdfd : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
