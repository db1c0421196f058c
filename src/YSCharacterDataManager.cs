/*
 * Loads character definitions from JSON into a static dictionary keyed by character code. Lookups
 * return null, or an empty name, for unknown codes. LoadData clears earlier entries, builds one
 * YSCharacterInfo per element of the Names array, and keeps the first entry when a code repeats.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class YSCharacterDataManager
{
	protected static Dictionary<CharacterCodes, YSCharacterInfo> m_characterInfoDict = new Dictionary<CharacterCodes, YSCharacterInfo>();




	public static void LoadData(string dataFilePath)
	{
		LoadData( new TextAsset( System.IO.File.ReadAllText( dataFilePath ) ) );
	}

	public static void LoadData(TextAsset allDataText)
	{
		m_characterInfoDict.Clear();

		Hashtable hash = (Hashtable)YSMiniJSON.JsonDecode( allDataText.text );
		ArrayList namesList = (ArrayList)hash["Names"];
		for( int nameIdx=0; nameIdx<namesList.Count; nameIdx++ ) {
			Hashtable hashName = (Hashtable)namesList[nameIdx];
			YSCharacterInfo characterInfo = new YSCharacterInfo();
			// Enum.Parse throws when Code names no CharacterCodes member, which aborts the rest of
			// the load.
			characterInfo.m_code = (CharacterCodes)System.Enum.Parse( typeof(CharacterCodes), hashName["Code"].ToString() );
			// Only the exact string "F" gives Female; any other value, including "f", gives Male.
			characterInfo.m_sex = hashName["Sex"].ToString() == "F" ? SexTypes.Female : SexTypes.Male;
			characterInfo.m_name = hashName["Name"].ToString();

			if( m_characterInfoDict.ContainsKey(characterInfo.m_code) ) continue;
			m_characterInfoDict.Add( characterInfo.m_code, characterInfo );
		}
	}

	public static YSCharacterInfo GetCharacterInfo(CharacterCodes code)
	{
		if( m_characterInfoDict.ContainsKey(code) ) return m_characterInfoDict[code];
		return null;
	}

	public static string GetCharacterName(CharacterCodes code)
	{
		if( m_characterInfoDict.ContainsKey(code) ) return m_characterInfoDict[code].m_name;
		return string.Empty;
	}
}
