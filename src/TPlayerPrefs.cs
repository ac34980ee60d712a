/*
 * Wraps PlayerPrefs so that every key is prefixed with a static database name. Calling SetDataBase
 * or SetDefaultDataBase changes which set of saved values the Get, Set and HasKey calls read and
 * write. Every caller shares the prefix, so set it before reading or writing.
 */
using UnityEngine;

public class TPlayerPrefs : MonoBehaviour
{
	/// <summary>
	/// The prefix is joined to the key with no separator, so with the default the key "coins" is
	/// stored as "DEFAULT_DB=coins".
	/// </summary>
	static string s_current_database = "DEFAULT_DB=";


	public static void SetDefaultDataBase ()
	{
		s_current_database = "DEFAULT_DB=";
	}

	public string GetCurrentDataBase_Name ()
	{
		return s_current_database;
	}

	public static void SetDataBase (string _name)
	{
		s_current_database = _name;
	}
	






	/// <summary>
	/// This clears every PlayerPrefs entry, including entries under other prefixes and keys written
	/// without one.
	/// </summary>
	public static void DeleteAll ()
	{
		PlayerPrefs.DeleteAll();
	}

	public static void Save ()
	{
		PlayerPrefs.Save();
	}




	public static bool HasKey(string _key)
	{
		return PlayerPrefs.HasKey(s_current_database + _key);
	}

	
	public static void SetInt (string _key, int _value)
	{
		PlayerPrefs.SetInt(s_current_database + _key, _value);
	}

	public static int GetInt (string _key, int _default_value = 0)
	{
		// A key that is missing under the current prefix returns _default_value instead of the
		// PlayerPrefs default.
		if(PlayerPrefs.HasKey(s_current_database + _key))
			return PlayerPrefs.GetInt(s_current_database + _key);
		else
			return _default_value;
	}


	public static void SetFloat (string _key, float _value)
	{
		PlayerPrefs.SetFloat(s_current_database + _key, _value);
	}
	
	public static float GetFloat (string _key, float _default_value = 0)
	{
		if(PlayerPrefs.HasKey(s_current_database + _key))
			return PlayerPrefs.GetFloat(s_current_database + _key);
		else
			return _default_value;
	}



	public static void SetString (string _key, string _value)
	{
		PlayerPrefs.SetString(s_current_database + _key, _value);
	}
	
	public static string GetString (string _key, string _default_value = "")
	{
		if(PlayerPrefs.HasKey(s_current_database + _key))
			return PlayerPrefs.GetString(s_current_database + _key);
		else
			return _default_value;
	}
}
