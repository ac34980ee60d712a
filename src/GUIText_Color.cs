/*
 * Tints the required GUIText's material with labelColor once, on Awake.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class GUIText_Color : MonoBehaviour
{
	public Color labelColor;
	
	void Awake()
	{
		guiText.material.color = labelColor;
	}
}
