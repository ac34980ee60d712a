/*
 * Moves a platform around a closed loop of waypoints, easing it each frame toward the current
 * target waypoint.
 */
using UnityEngine;
using System.Collections.Generic;

public class CintaGiratoria : MonoBehaviour {
	
	public List<Transform> l_t_way_points;
	public GameObject obj_platform;
	public float f_time;
	
	private int current_waypoint;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Within one unit of the target, the index advances, and after the last waypoint it wraps
		// back to 0.
		if(Vector3.Distance(obj_platform.transform.position,l_t_way_points[current_waypoint].position) < 1.0f)
		{
			if(current_waypoint < (l_t_way_points.Count - 1)){
				current_waypoint++;
			}else if(current_waypoint == (l_t_way_points.Count - 1)){
				current_waypoint = 0;
			}
		}
		
		// f_time is the fraction of the remaining gap closed each frame, so the platform slows as
		// it nears each waypoint.
		obj_platform.transform.position = Vector3.Lerp(obj_platform.transform.position,l_t_way_points[current_waypoint].position,f_time);
	}
}
