using UnityEngine;

/// <summary>
/// Small helpers shared by the kit's scripts.
/// </summary>
public class TTools
{
	public static Vector3 V3Clone(Vector3 _v)
	{
		return new Vector3(_v.x, _v.y, _v.z);
	}
}
