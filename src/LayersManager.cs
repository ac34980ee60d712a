/*
 * Keeps named layers as TLayer components added to this same GameObject, each holding a list of
 * objects; all_layers is an array copy of list_layers that is rebuilt after every add and delete.
 */
using UnityEngine;
using System.Collections.Generic;

public class LayersManager : MonoBehaviour 
{
	public List<TLayer> list_layers;

	public GameObject[] lele;

	public TLayer[] all_layers;
	// Use this for initialization
	
	public void Initialize()
	{
		if(null == list_layers)
		{
			list_layers = new List<TLayer>();
		}
	}
	/// <summary>
	/// Initialize must run first, because list_layers is null until then; a duplicate or blank name
	/// logs an error and adds nothing.
	/// </summary>
	public void AddLayer(string _layer_name, GameObject[] _objects)
	{
		if(null  != GetLayerByName(_layer_name))
		{
			Debug.LogError("**** Evlevia Layering: there already exists a layer with that name");
			return;
		}
		if(_layer_name.Trim() == string.Empty)
		{
			Debug.LogError("**** Evlevia Layering: Use a valid layer name");
			return;		
		}

		TLayer new_layer = gameObject.AddComponent<TLayer>();
		new_layer.layer_name = _layer_name;
		new_layer.list_gos = new List<GameObject>(_objects);
		list_layers.Add(new_layer);

		all_layers = list_layers.ToArray();

	}

	public TLayer GetLayerByName(string _name)
	{
		foreach(TLayer _layer in list_layers)
		{
			if(_layer.layer_name == _name) return _layer;
		}
		return null;
	}

	public void DeleteLayer(TLayer _layer)
	{
		list_layers.Remove(_layer);
		all_layers = list_layers.ToArray();
		Destroy(_layer);
	}
}
