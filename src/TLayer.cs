/*
 * A named group of GameObjects that can be hidden by switching off their renderers or disabled by
 * deactivating them. These are two separate toggles, and both start in the visible and enabled
 * state.
 */
using UnityEngine;
using System.Collections.Generic;

public class TLayer :MonoBehaviour 
{
	public string layer_name;
	public List<GameObject> list_gos;
	public List<int> list_ids;
	public bool b_is_hidden;
	public bool b_enabled;

	public TLayer()
	{
		list_gos = new List<GameObject>();
		b_is_hidden = false;
		b_enabled = true;
	}

	public void CreateFromSelection()
	{

	}
	public int[] GetIDs()
	{
		int[] all_ids = new int[list_gos.Count];
		int i = 0;
		foreach(GameObject go in list_gos)
		{
			all_ids[i] = go.GetInstanceID();
			i++;
		}
		return all_ids;
	}
	public void Delete()
	{

	}
	public void ShowHide()
	{

		b_is_hidden = !b_is_hidden;
		foreach( GameObject go in list_gos)
		{
			 // Includes the object's own renderers; renderers on inactive children are skipped.
			 Renderer[] all_renderers= go.transform.GetComponentsInChildren<Renderer>();
			 foreach( Renderer _renderer in all_renderers)
			 {
				 _renderer.enabled = !b_is_hidden;
			 }
		}
	}
	public void ToggleEnable()
	{
		// Deactivating leaves b_is_hidden and the renderers as they were.
		b_enabled = !b_enabled;
		foreach( GameObject go in list_gos)
		{
		 	go.SetActive(b_enabled);
		}
	}
}
