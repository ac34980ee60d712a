/*
 * Defines an achievement record, a read-only view of it for UI, and the singleton that runs them.
 * The manager loads the records from the data asset and indexes them by key and by event name.
 * Every 0.3 seconds it checks each locked record against its target, saves when anything unlocked
 * or changed, and raises OnAchievementUnlock for each new unlock. Game code changes values through
 * the dispatchers, which look up the event-name index, so an unlock follows a change by up to one
 * check interval.
 */
using UnityEngine;
using System;

using System.Collections;
using System.Collections.Generic;

using System.Xml;
using System.Xml.Serialization;


/// <summary>
/// Every field except data_struct and b_data_changed is stored as an XML attribute; the checks and
/// views use only the fields that match ach_type.
/// </summary>
[System.SerializableAttribute()]
public class TAchievement
{
	[System.Xml.Serialization.XmlAttributeAttribute("f_target")]
	public float f_target;
	[System.Xml.Serialization.XmlAttributeAttribute("i_target")]
	public int   i_target;
	[System.Xml.Serialization.XmlAttributeAttribute("s_target")]
	public string s_target;
	[System.Xml.Serialization.XmlAttributeAttribute("b_target")]
	public bool b_target;

	[System.Xml.Serialization.XmlAttributeAttribute("f_current")]
	public float f_current;
	[System.Xml.Serialization.XmlAttributeAttribute("i_current")]
	public int   i_current;
	[System.Xml.Serialization.XmlAttributeAttribute("s_current")]
	public string s_current;
	[System.Xml.Serialization.XmlAttributeAttribute("b_current")]
	public bool b_current;

	[System.Xml.Serialization.XmlAttributeAttribute("f_initial")]
	public float f_initial;
	[System.Xml.Serialization.XmlAttributeAttribute("i_initial")]
	public int   i_initial;
	[System.Xml.Serialization.XmlAttributeAttribute("s_initial")]
	public string s_initial;
	[System.Xml.Serialization.XmlAttributeAttribute("b_initial")]
	public bool b_initial;

	[System.Xml.Serialization.XmlAttributeAttribute("b_decrement")]
	public bool b_decrement;
	[System.Xml.Serialization.XmlAttributeAttribute("s_key_name")]
	public string s_key_name;
	[System.Xml.Serialization.XmlAttributeAttribute("b_reset_on_load")]
	public bool b_reset_on_load;

	[System.Xml.Serialization.XmlAttributeAttribute("b_unlocked")]
	public bool b_unlocked;
	[System.Xml.Serialization.XmlAttributeAttribute("s_title")]
	public string s_title;
	[System.Xml.Serialization.XmlAttributeAttribute("s_description")]
	public string s_description;

	[System.Xml.Serialization.XmlAttributeAttribute("s_event_name")]
	public string s_event_name;

	[System.Xml.Serialization.XmlAttributeAttribute("ach_type")]
	public ACHIVEMENT_TYPE ach_type;
	[System.Xml.Serialization.XmlAttributeAttribute("condition_type")]
	public CONDITION condition_type;

	[System.Xml.Serialization.XmlAttributeAttribute("s_requires")]
	public string s_requires;


	/// <summary>
	/// Created by Initialize; UI code reads the achievement through this view, which reads the live
	/// fields on each access.
	/// </summary>
	[System.Xml.Serialization.XmlIgnoreAttribute]
	public AchievementData data_struct;

	/// <summary>
	/// Set by the int and bool dispatchers and cleared by CheckAll after it schedules a save.
	/// </summary>
	[System.Xml.Serialization.XmlIgnoreAttribute]
	public bool b_data_changed;

	public enum ACHIVEMENT_TYPE 
	{
		TFLOAT = 0,
		TINT   = 1,
		TBOOL  = 2,
		TSTRING = 3,
	};
	public enum CONDITION 
	{
		EQUALS = 0,
		EQ_GREATER = 1,
		EQ_LESSER = 2,
		
	};

	public void Initialize()
	{
		data_struct = new AchievementData( this);
	}

	public string TypeInitial()
	{
		if(ach_type == ACHIVEMENT_TYPE.TBOOL) return "B";
		if(ach_type == ACHIVEMENT_TYPE.TINT) return "I";
		return "F";

	}


	public bool HasAllRequirements()
	{
		return true;
	}

	/// <summary>
	/// Clears every stored value to its default but leaves ach_type, condition_type and s_requires
	/// unchanged.
	/// </summary>
	public void Reset()
	{
		f_target = 0;
		i_target = 0;
		s_target = string.Empty;
		b_target = false;

		f_current = 0;
		i_current = 0;
		s_current = string.Empty;
		
		i_initial = 0;
		f_initial = 0;
		b_initial = false;

		b_current = false;
		b_decrement = false;
		s_key_name = string.Empty;
		b_reset_on_load = false;

		b_unlocked = false;
		s_title = string.Empty;
		s_description = string.Empty;

		s_event_name = string.Empty;
		b_reset_on_load = false;
	}
	/// <summary>
	/// Sets the current values back to the initial ones and locks the achievement again; the
	/// targets and s_current keep their values.
	/// </summary>
	public void ResetToInitial()
	{
		i_current = i_initial;
		f_current = f_initial;
		b_current = b_initial;
		b_unlocked = false;
	}
	/// <summary>
	/// Copies every stored field except s_requires; data_struct is left as it was.
	/// </summary>
	public void CopyFrom(TAchievement _orig_ach)
	{
		f_target = _orig_ach.f_target;
		i_target = _orig_ach.i_target;
		s_target = _orig_ach.s_target;
		b_target = _orig_ach.b_target;


		i_initial = _orig_ach.i_initial;
		f_initial = _orig_ach.f_initial;
		b_initial = _orig_ach.b_initial;

		f_current = _orig_ach.f_current;
		i_current = _orig_ach.i_current;
		s_current = _orig_ach.s_current;
		b_current = _orig_ach.b_current;

		b_decrement = _orig_ach.b_decrement;
		s_key_name = _orig_ach.s_key_name;
		b_reset_on_load = _orig_ach.b_reset_on_load;

		b_unlocked = _orig_ach.b_unlocked;
		s_title = _orig_ach.s_title;
		s_description = _orig_ach.s_description;

		s_event_name = _orig_ach.s_event_name;

		condition_type = _orig_ach.condition_type;
		ach_type = _orig_ach.ach_type;
		b_reset_on_load = _orig_ach.b_reset_on_load;

	}


	/// <summary>
	/// Sets b_unlocked from the comparison for the achievement's type and returns it. A TSTRING
	/// achievement is never compared, so it keeps its current flag. For example, a TINT achievement
	/// with EQ_GREATER, i_current 4 and i_target 5 stays locked, and after one Increment it unlocks
	/// on the next check.
	/// </summary>
	public bool Check()
	{
		switch(ach_type)
		{
			case ACHIVEMENT_TYPE.TFLOAT:
				CheckFloat();
				break;
			case ACHIVEMENT_TYPE.TINT:
				CheckInt();
				break;
			case ACHIVEMENT_TYPE.TBOOL:
				CheckBool();
				break;		
		}

		return b_unlocked;
	}
	void CheckFloat()
	{
		if( condition_type == CONDITION.EQUALS ) b_unlocked = f_current == f_target;
		if( condition_type == CONDITION.EQ_GREATER ) b_unlocked = f_current >= f_target;
		if( condition_type == CONDITION.EQ_LESSER ) b_unlocked = f_current <= f_target;
	}
	void CheckInt()
	{
		if( condition_type == CONDITION.EQUALS ) b_unlocked = i_current == i_target;
		if( condition_type == CONDITION.EQ_GREATER ) b_unlocked = i_current >= i_target;
		if( condition_type == CONDITION.EQ_LESSER ) b_unlocked = i_current <= i_target;	
	}
	void CheckBool()
	{
		 // Unlocks whenever the flag matches the target, in either direction, so a b_target of
		 // false unlocks while b_current is false.
		 b_unlocked = b_current == b_target;
	}
}

public class AchievementData
{
	TAchievement m_tachievement;

	public AchievementData( TAchievement _ach)
	{
		m_tachievement = _ach;
	}

	/// <summary>
	/// Every property reads the wrapped achievement on each call, so it shows that achievement's
	/// latest values.
	/// </summary>
	public bool IsCompleted
	{get{ return m_tachievement.b_unlocked;}}

	public string Title
	{get{ return m_tachievement.s_title;}}
	public string Description
	{get{ return m_tachievement.s_description;}}
	public string IdKey
	{get{ return m_tachievement.s_key_name;}}
	/// <summary>
	/// Formatted with ToString for the type; a TSTRING achievement yields an empty string.
	/// </summary>
	public string CurrentValue
	{
		get
		{ 
			string value = string.Empty;
			switch(m_tachievement.ach_type)
			{
				case TAchievement.ACHIVEMENT_TYPE.TFLOAT:
					value = m_tachievement.f_current.ToString();
				break;

				case TAchievement.ACHIVEMENT_TYPE.TINT:
					value = m_tachievement.i_current.ToString();
				break;

				case TAchievement.ACHIVEMENT_TYPE.TBOOL:
					value = m_tachievement.b_current.ToString();
				break;
			}
			return value;
		
		}
	}

	public string InitialValue
	{
		get
		{
			string value = string.Empty;
			switch(m_tachievement.ach_type)
			{
				case TAchievement.ACHIVEMENT_TYPE.TFLOAT:
						value = m_tachievement.f_initial.ToString();
					break;

				case TAchievement.ACHIVEMENT_TYPE.TINT:
						value = m_tachievement.i_initial.ToString();
					break;

				case TAchievement.ACHIVEMENT_TYPE.TBOOL:
						value = m_tachievement.b_initial.ToString();
					break;
			}

			return value;
		}
	}

	public string TargetValue
	{
		get
		{
			string value = string.Empty;
			switch(m_tachievement.ach_type)
			{
				case TAchievement.ACHIVEMENT_TYPE.TFLOAT:
						value = m_tachievement.f_target.ToString();
					break;
				case TAchievement.ACHIVEMENT_TYPE.TINT:
						value = m_tachievement.i_target.ToString();
					break;
				case TAchievement.ACHIVEMENT_TYPE.TBOOL:
						value = m_tachievement.b_target.ToString();
					break;
			}
			return value;
		}
	}
	public TAchievement.ACHIVEMENT_TYPE Type
	{
		get{return m_tachievement.ach_type;}
	}
}

public class TAchievementsManager : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake, so other scripts can reach the manager from their Start; if there are two
	/// managers, the later Awake wins.
	/// </summary>
	static TAchievementsManager m_instance;

	public Dictionary<string, TAchievement> d_achievements;
	public Dictionary<string, List<TAchievement> > d_achievements_by_event_name;
	/// <summary>
	/// Holds the achievements unlocked during one CheckAll so that their events are raised only
	/// after the save.
	/// </summary>
	Queue<TAchievement> q_completed_and_waiting;

	public _achievements_data data;


	public delegate void func_OnAchievementUnlock(TAchievement _unlocked_ach);
	public func_OnAchievementUnlock OnAchievementUnlock;

	public delegate void func_OnInitialized();
	public func_OnInitialized OnInitialized;

	public bool Initialized;
	public static TAchievementsManager Instance
	{
		get
		{
			return m_instance;
		}
	}
	void Awake()
	{
		m_instance = this;
	}

	void Start()
	{
		Initialize();
	}

	public List<TAchievement> GetAchsList()
	{
		return new List<TAchievement>(data.list_achievements);
	}

	/// <summary>
	/// The data must be loaded before the indexes are built, because loading replaces the
	/// achievement objects that the indexes point to.
	/// </summary>
	void Initialize()
	{
		if(!PlayerPrefs.HasKey("TAchievementPlayed"))
		{
			PlayerPrefs.SetInt("TAchievementPlayed",1);
		}

		data.LoadFromXML();

		d_achievements = new Dictionary<string, TAchievement>();
		d_achievements_by_event_name = new Dictionary<string, List<TAchievement>>();

		q_completed_and_waiting = new Queue<TAchievement>();

		foreach(TAchievement _ach in data.list_achievements)
		{
			AddAchievement(_ach);

		}

		// Checks start right away and repeat every 0.3 seconds. Initialized is set and
		// OnInitialized raised only after that, so late subscribers must test the flag first.
		this.InvokeRepeating("CheckAll",0,0.3f);
		Initialized = true;
		if(OnInitialized != null) OnInitialized();
	}

	public void CheckAll()
	{
		bool b_any = false;
		foreach(KeyValuePair<string , TAchievement> _ach in d_achievements)
		{
			// Only locked entries get past here: once unlocked, an achievement is never checked,
			// queued or saved again by this loop.
			if(_ach.Value.b_unlocked) continue;
			if(_ach.Value.Check())
			{
				b_any = true;
				q_completed_and_waiting.Enqueue(_ach.Value);
			}
			if(_ach.Value.b_data_changed)
			{
				b_any = true;
				_ach.Value.b_data_changed = false;
			}
		}
		if(b_any) data.SaveASXML();

		while(q_completed_and_waiting.Count > 0)
		{
			TAchievement completed_ach = q_completed_and_waiting.Dequeue();
			if( OnAchievementUnlock != null)
				OnAchievementUnlock(completed_ach);
		}
	}


	/// <summary>
	/// Groups the achievement by event name, creating the group on first use, so one event can
	/// drive several achievements; the key dictionary's Add throws if two achievements share an
	/// s_key_name.
	/// </summary>
	void AddAchievement(TAchievement _ach)
	{
		// Adding to dictionario by event_name
		if(!d_achievements_by_event_name.ContainsKey(_ach.s_event_name))
		{
			d_achievements_by_event_name.Add(_ach.s_event_name, new List<TAchievement>());
		}
		d_achievements_by_event_name[_ach.s_event_name].Add(_ach);



		_ach.Initialize();
		d_achievements.Add(_ach.s_key_name, _ach);

		// Resetting after indexing makes this achievement start from its initial value on every
		// load, whatever was saved.
		if(_ach.b_reset_on_load)
		{
			_ach.ResetToInitial();
		}
	}

	void Update()
	{
		// S saves immediately; F resets every achievement to its initial values and saves.
		if(Input.GetKeyDown(KeyCode.S))
		{
			data.SaveASXML();
		}

		if(Input.GetKeyDown(KeyCode.F))
		{
			ResetAllSavedData();
		}
	}

	public void ResetAllSavedData()
	{
		data.ResetAll();
	}

}
