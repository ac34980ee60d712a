/*
 * Deletes balls, cans and other tagged objects that touch this boundary, first removing balls and
 * cans from the game's tracking lists.
 */
using UnityEngine;

public class DestroyOut : MonoBehaviour
{
	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Ball")
		{
			GameLogic.instance.l_balls.Remove(other.gameObject);
			Destroy(other.gameObject);
		}
		else if (other.gameObject.tag == "ObjectCan")
		{
			GameLogic.instance.l_cans.Remove(other.gameObject);
			Destroy(other.gameObject);
		}
		else if (other.gameObject.tag == "DestroyThis")
		{
			Destroy(other.gameObject);
		}
	}
}
