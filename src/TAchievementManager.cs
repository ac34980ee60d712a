/*
 * Holds the static entry points that game code uses to feed events into achievements, a read-only
 * list view for UI, and the ScriptableObject that owns the achievement list and stores it as XML
 * in PlayerPrefs. Each dispatcher looks up the achievements registered under an event name in
 * TAchievementsManager and changes the current value of every one not yet unlocked; unlocking
 * itself happens later, in the manager's periodic check. Saving serializes the list to a UTF-8 XML
 * string under one PlayerPrefs key. Loading replaces the list with freshly deserialized objects,
 * so it must come before the manager builds its lookups.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;

using System.Linq;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// An unknown event name is ignored. Unlike the int and bool dispatchers, these leave
/// b_data_changed unset, so a float change alone does not trigger a save in the manager's check.
/// </summary>
public class TAchDispacher_Float
{
	public static void RegisterEvent_SetCurrent(string EVENT_NAME, float _val)
	{
		if(!TAchievementsManager.Instance.d_achievements_by_event_name.ContainsKey(EVENT_NAME)) return;
		List<TAchievement> list_ach = TAchievementsManager.Instance.d_achievements_by_event_name[EVENT_NAME];
		
		foreach(TAchievement _ach in list_ach)
		{
			if(_ach.b_unlocked) continue;
			_ach.f_current = _val;	
		}
	}

	public static void RegisterEvent_AddToCurrent(string EVENT_NAME, float _val)
	{
		if(!TAchievementsManager.Instance.d_achievements_by_event_name.ContainsKey(EVENT_NAME)) return;
		List<TAchievement> list_ach = TAchievementsManager.Instance.d_achievements_by_event_name[EVENT_NAME];
		
		foreach(TAchievement _ach in list_ach)
		{
			if(_ach.b_unlocked) continue;
			_ach.f_current += _val;	
		}
	}
}


public class AchsData
{
	/// <summary>
	/// Returns the AchievementData views in list order; each view is null until the manager has
	/// initialized that achievement.
	/// </summary>
	public static AchievementData[] GetAchsList()
	{
		AchievementData[] arr_achs = new AchievementData[TAchievementsManager.Instance.data.list_achievements.Count];
		int i = 0;
		foreach(TAchievement _ach in TAchievementsManager.Instance.data.list_achievements)
		{
			arr_achs[i] = _ach.data_struct;
			i++;
		}
		return arr_achs;
	}

	public static AchievementData GetAchDataByKey(string _key)
	{
		// An unknown key makes GetByKey return null, so this line throws.
		return TAchievementsManager.Instance.data.GetByKey(_key).data_struct;
	}
}



public class TAchDispacher_Int
{
	/// <summary>
	/// Setting, adding, incrementing and decrementing all mark the achievement as changed so the
	/// next CheckAll saves it; unlocked achievements stay at their last value.
	/// </summary>
	public static void RegisterEvent_SetCurrent(string EVENT_NAME, int _val)
	{
		if(!TAchievementsManager.Instance.d_achievements_by_event_name.ContainsKey(EVENT_NAME)) return;
		List<TAchievement> list_ach = TAchievementsManager.Instance.d_achievements_by_event_name[EVENT_NAME];
		
		foreach(TAchievement _ach in list_ach)
		{
			if(_ach.b_unlocked) continue;
			_ach.i_current = _val;	
			_ach.b_data_changed = true;

		}
	}

	public static void RegisterEvent_AddToCurrent(string EVENT_NAME, int _val)
	{
		if(!TAchievementsManager.Instance.d_achievements_by_event_name.ContainsKey(EVENT_NAME)) return;
		List<TAchievement> list_ach = TAchievementsManager.Instance.d_achievements_by_event_name[EVENT_NAME];
		
		foreach(TAchievement _ach in list_ach)
		{
			if(_ach.b_unlocked) continue;
			_ach.i_current += _val;	
			_ach.b_data_changed = true;
		}
	}

	public static void RegisterEvent_Increment(string EVENT_NAME)
	{
		if(!TAchievementsManager.Instance.d_achievements_by_event_name.ContainsKey(EVENT_NAME)) return;
		List<TAchievement> list_ach = TAchievementsManager.Instance.d_achievements_by_event_name[EVENT_NAME];
		
		foreach(TAchievement _ach in list_ach)
		{
			if(_ach.b_unlocked) continue;
			_ach.i_current++;	
			_ach.b_data_changed = true;

		}
	}
	public static void RegisterEvent_Decrement(string EVENT_NAME)
	{
		if(!TAchievementsManager.Instance.d_achievements_by_event_name.ContainsKey(EVENT_NAME)) return;
		List<TAchievement> list_ach = TAchievementsManager.Instance.d_achievements_by_event_name[EVENT_NAME];
		
		foreach(TAchievement _ach in list_ach)
		{
			if(_ach.b_unlocked) continue;
			_ach.i_current--;	
			_ach.b_data_changed = true;

		}
	}
}

public class TAchDispacher_Bool
{
	public static void RegisterEvent_Set(string EVENT_NAME, bool _val)
	{
		if(!TAchievementsManager.Instance.d_achievements_by_event_name.ContainsKey(EVENT_NAME)) return;
		List<TAchievement> list_ach = TAchievementsManager.Instance.d_achievements_by_event_name[EVENT_NAME];
		
		foreach(TAchievement _ach in list_ach)
		{
			if(_ach.b_unlocked) continue;
			_ach.b_current = _val;	
			_ach.b_data_changed = true;

		}
	}
}




/// <summary>
/// The XmlSerializer writes this wrapper as a TAchievementsInfo root with an AllAchievements
/// element that holds one TAchievement element per entry.
/// </summary>
[System.Xml.Serialization.XmlRootAttribute("TAchievementsInfo")]
public class TAchXML{
	[System.Xml.Serialization.XmlArrayItemAttribute("TAchievement")]
	[System.Xml.Serialization.XmlArrayAttribute("AllAchievements")]

	public List<TAchievement> xml_list;

}


public class _achievements_data : ScriptableObject
{
	[SerializeField]
	public List<TAchievement> list_achievements;
	 public TAchXML xml_data;

	/// <summary>
	/// Keys must be unique: an achievement whose s_key_name already exists is refused with false;
	/// otherwise it is added and the whole list is saved at once.
	/// </summary>
	public bool AddAchievement(TAchievement _ach)
	 {
	 	foreach(TAchievement _test_ach in list_achievements)
		{
			if(_test_ach.s_key_name == _ach.s_key_name)
			{
				return false; // Already exists
			}
		}
	 	list_achievements.Add(_ach);
	 	SaveASXML();
	 	return true;
	 }

	 public bool HayKey(string _key)
	 {
		
		foreach(TAchievement _ach in list_achievements)
		{
			if(_ach.s_key_name == _key)
			{
				return true;
			}
		}
	 	return false;
	 }

	 public TAchievement GetByKey(string _key)
	 {
		
		foreach(TAchievement _ach in list_achievements)
		{
			if(_ach.s_key_name == _key)
			{
				return _ach;
			}
		}
	 	return null;
	 }

	 public void DeleteAch(TAchievement _ach)
	 {
		list_achievements.Remove(_ach);
		SaveASXML();
	 }

	 /// <summary>
	 /// Clears the list and the stored key, then saves again, so PlayerPrefs ends up holding an
	 /// empty AllAchievements list rather than no key.
	 /// </summary>
	 public void DeleteAll()
	 {
	 	while(list_achievements.Count>0)
		{
			list_achievements.RemoveAt(0);
		}
		PlayerPrefs.DeleteKey("TAchivementsSaveData");
		SaveASXML();
	 }

	 public void ResetAll()
	 {
	 	foreach(TAchievement _ach in list_achievements)
		{
			_ach.ResetToInitial();
		}
		SaveASXML();
	 }


	 public void SaveASXML()
	 {
	 	xml_data = new TAchXML();
	 	xml_data.xml_list = new List<TAchievement>(list_achievements) ;

		MemoryStream memoryStream = new MemoryStream();
		XmlSerializer xs = new XmlSerializer(typeof(TAchXML));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8); 

		xs.Serialize(xmlTextWriter, xml_data);

		string xmlString = UTF8ByteArrayToString(memoryStream.ToArray());
		PlayerPrefs.SetString("TAchivementsSaveData", xmlString);

		// The list is sorted by key only after serializing, so the stored XML keeps the order the
		// list had before this call.
		list_achievements = list_achievements.OrderBy(o=>o.s_key_name).ToList();
	 }

	 public void LoadFromXML()
	 {
	 	// When nothing has been saved yet, the achievements are reset to their initial values and
	 	// written out, so the read below always finds a string.
	 	if(!PlayerPrefs.HasKey("TAchivementsSaveData"))
		{
			ResetAll();
			SaveASXML();
		}
	 	string xmlString = PlayerPrefs.GetString("TAchivementsSaveData");
	 	XmlSerializer xs = new XmlSerializer(typeof(TAchXML));
	 	MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(xmlString));
	 	xml_data = xs.Deserialize(memoryStream) as TAchXML;
	 	// The deserialized objects replace the previous entries, so anything still holding the old
	 	// TAchievement objects keeps separate copies.
	 	list_achievements = new List<TAchievement>(xml_data.xml_list);
	 	list_achievements = list_achievements.OrderBy(o=>o.s_key_name).ToList();

	 }

	string UTF8ByteArrayToString(Byte[] characters)
	{
	       
		UTF8Encoding encoding = new UTF8Encoding();
		String constructedString = encoding.GetString(characters);
		return (constructedString);
	}
	
	Byte[] StringToUTF8ByteArray(String pXmlString)
	{
		UTF8Encoding encoding = new UTF8Encoding();
		Byte[] byteArray = encoding.GetBytes(pXmlString);
		return byteArray;
	}
}
