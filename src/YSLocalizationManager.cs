/*
 * Flattens nested localization JSON into one dictionary per language, whose keys are dot-joined
 * paths, and returns texts by those keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class YSLocalizationManager
{
	/// <summary>
	/// The array is indexed by (int)LanguageTypes, so the enum values must run contiguously from
	/// zero.
	/// </summary>
	static Dictionary<string, string>[] m_textDictList = new Dictionary<string, string>[ System.Enum.GetNames( typeof(LanguageTypes) ).Length ];
	
    /// <summary>
    /// The shared stack holds the current key path while AddText recurses.
    /// </summary>
    static Stack m_keyStack = new Stack();



	public static void LoadData(LanguageTypes languageType, string dataFilePath)
	{
		TextAsset localizationText = (TextAsset)Resources.Load( dataFilePath );
		LoadData( languageType, localizationText );
    }


	public static void LoadData(LanguageTypes languageType, TextAsset allDataText)
	{
		if( m_textDictList[(int)languageType] != null ) m_textDictList[(int)languageType].Clear();

		Hashtable hash = (Hashtable)YSMiniJSON.JsonDecode( allDataText.text );
		AddText( languageType, (Hashtable)hash["Texts"] );
	}
	
	public static void AddText(LanguageTypes languageType, Hashtable hash)
	{
		foreach( string key in hash.Keys ) {
			// The push comes before the recursion and the pop after it, so the stack always
			// mirrors the current path. For example, {"Intro":{"Skip":"..."}} stores the text
			// under "Intro.Skip".
			m_keyStack.Push( key );
			if( hash[key].GetType() == typeof(string) ) {

				if( m_textDictList[(int)languageType] == null ) m_textDictList[(int)languageType] = new Dictionary<string, string>();
				// Dictionary.Add throws when two entries flatten to the same path.
				m_textDictList[(int)languageType].Add( GetKeyStringFromStack(m_keyStack), hash[key].ToString() );
			}
			else AddText( languageType, (Hashtable)hash[key] );
			m_keyStack.Pop();
		}
    }
	
	public static string GetText(LanguageTypes languageType, string key)
	{
		// Throws if no string was ever added for this language, because its dictionary is still
		// null; a missing key gives an empty string.
		if( m_textDictList[(int)languageType].ContainsKey(key) ) return m_textDictList[(int)languageType][key];
		return string.Empty;
	}
	
	static string GetKeyStringFromStack(Stack stack)
	{
		string key_s = string.Empty;
		// Stack.ToArray lists the top item first, so the loop walks backwards to build the path
		// from the root.
		object[] reverseKeys = stack.ToArray();
		for( int idx = reverseKeys.Length - 1; idx >= 0; --idx ) {
			key_s += reverseKeys[idx] + ".";
        }
		key_s = key_s.TrimEnd('.');
		return key_s;
    }
}
