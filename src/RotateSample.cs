using UnityEngine;

/// <summary>
/// Rotate sample.
/// 
/// RotateBy takes arguments and creates a hashtable to pass them. Hashtables are big in iTween for calls that require
/// lots of arguments.
/// </summary>
public class RotateSample : MonoBehaviour
{
	void Start ()
	{
		// Rocks by a quarter turn on x, eased back, ping-ponging forever after a 0.4 second delay.
		iTween.RotateBy (gameObject, iTween.Hash ("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong",  "delay", .4)); 
	}
}
