using UnityEngine;
using System.Collections;

/// <summary>
/// Move sample.
/// 
/// Moves by taking some passed arguments and creating a Hashtable from them(which is how most arguments are passed
/// in the iTween C# version due to no optional/named parameters).
/// </summary>
public class MoveSample : MonoBehaviour {
	void Start () {
		// Slides two units along x with an expo ease, then ping-pongs back and forth forever after
		// a 0.1 second start delay.
		iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong",  "delay", .1));
	}
}
