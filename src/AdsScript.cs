using UnityEngine;
using UnityEngine.Advertisements;

public class AdsScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		Advertisement.Initialize ("YOUR_GAME_ID", false);
		// Keeps this object across scene loads, so the ad service is initialized only once.
		DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
