/*
 * Eases obj_base toward each waypoint in l_waypoints, shifted by v3_offset, and loops back to
 * index 0 after the last one.
 */
using UnityEngine;
using System.Collections.Generic;

public class Circuito : MonoBehaviour
{
    public Transform obj_base;

    public List<Transform> l_waypoints;

    public float f_time;

    public Vector3 v3_offset;

    private int t_current_waypoint;

    // Use this for initialization
    void Start()
    {
        // Starts at index 1, so the list needs at least two waypoints.
        t_current_waypoint = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(obj_base.position, l_waypoints[t_current_waypoint].position - v3_offset) > 1)
        {
            // Each frame covers f_time * deltaTime of the remaining gap, e.g. 2 * 0.02 = 4%,
            // slowing near the target.
            obj_base.position = Vector3.Lerp(obj_base.position, l_waypoints[t_current_waypoint].position - v3_offset, f_time * Time.deltaTime);
        }
        else
        {
            if (t_current_waypoint >= l_waypoints.Count - 1)
            {
                t_current_waypoint = 0;
            }
            else
            {
                t_current_waypoint += 1;
            }
        }
    }
}
