/*
 * Turns off this object's renderer once at Start, so it stays hidden while its scripts keep
 * running.
 */
using UnityEngine;

public class AutoHide : MonoBehaviour
{
	void Start ()
	{
		renderer.enabled = false;
	}
	
	void Update ()
	{
	
	}
}
