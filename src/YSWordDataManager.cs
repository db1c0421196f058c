/*
 * Loads the word table from semicolon-separated text into a static dictionary keyed by lowercased
 * ID, and serves lookups, random picks and a next-letter hint.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.IO;

public class YSWordDataManager
{
	static List<string> m_wordKeyList;
	static Dictionary<string, YSWordInfo> m_wordInfoDict = new Dictionary<string, YSWordInfo>();



	public static void LoadData(string dataFilePath)
	{
		LoadData( new TextAsset( File.ReadAllText( dataFilePath ) ) );
	}

	public static void LoadData(TextAsset textAsset)
	{
		m_wordInfoDict.Clear();

		StringReader sr = new StringReader( textAsset.text );
		string str;
		while( ( str = sr.ReadLine() ) != null ) {
			// Fields run: key, image, sound, then en, ko, ja, zh, fr, de, ru, ar, it, es, pt, in,
			// tr. A line with fewer than 16 fields, including a blank line, throws on indexing.
			string[] strSplitted = str.Split( ';' );

			YSWordInfo wordInfo = new YSWordInfo();
			wordInfo.m_key = strSplitted[0].Trim().ToLower();
			wordInfo.m_imageName = strSplitted[1].Trim().ToLower();
			wordInfo.m_soundName = strSplitted[2].Trim().ToLower();
			wordInfo.m_en = strSplitted[3].Trim();
			wordInfo.m_ko = strSplitted[4].Trim();
			wordInfo.m_ja = strSplitted[5].Trim();
			wordInfo.m_zh = strSplitted[6].Trim();
			wordInfo.m_fr = strSplitted[7].Trim();
			wordInfo.m_de = strSplitted[8].Trim();
			wordInfo.m_ru = strSplitted[9].Trim();
			wordInfo.m_ar = strSplitted[10].Trim();
			// The Arabic text is stored with its characters reversed, which GetNextLetter's Arabic
			// branch depends on.
			wordInfo.m_ar = new string( wordInfo.m_ar.Reverse().ToArray() );
			wordInfo.m_it = strSplitted[11].Trim();
			wordInfo.m_es = strSplitted[12].Trim();
			wordInfo.m_pt = strSplitted[13].Trim();
			wordInfo.m_in = strSplitted[14].Trim();
			wordInfo.m_tr = strSplitted[15].Trim();

			// The first line with a given key wins; later lines with the same key are ignored.
			if( m_wordInfoDict.ContainsKey(wordInfo.m_key) ) continue;
			m_wordInfoDict.Add( wordInfo.m_key, wordInfo );
		}

		// The key list is rebuilt only here, so GetRandomWordInfo fails before the first load.
		m_wordKeyList = m_wordInfoDict.Keys.ToList();
	}

	public static bool HasKey(string key)
	{
		return m_wordInfoDict.ContainsKey(key);
	}

	public static YSWordInfo GetWordInfo(string key)
	{
		if( m_wordInfoDict.ContainsKey(key) ) return m_wordInfoDict[key];
		return null;
	}

	public static YSWordInfo GetRandomWordInfo()
	{
		string wordKey = m_wordKeyList[ Random.Range(0, m_wordKeyList.Count) ];
		if( m_wordInfoDict.ContainsKey(wordKey) ) return m_wordInfoDict[wordKey];
		return null;
	}

	/// <summary>
	/// For non-Arabic words, the hint is the character at the solved length; for example, "apple"
	/// with "ap" solved gives "p". Arabic words are solved from the end. With nothing solved, the
	/// hint is the last character; otherwise it is the character before the last occurrence of the
	/// solved part, so "abc" with "c" solved gives "b".
	/// </summary>
	public static string GetNextLetter(string orgWord, string solvedWord)
	{
		string nextLetter = string.Empty;
		if( YSPlayerManager.Instance.CurrentLanguageType == LanguageTypes.AR ) {
			if( solvedWord == string.Empty ) nextLetter = orgWord.Substring( orgWord.Length - 1, 1 );
			else nextLetter = orgWord.Substring( orgWord.LastIndexOf(solvedWord) - 1, 1 );
		}
		else nextLetter = orgWord.Substring( solvedWord.Length, 1 );
		return nextLetter;
	}
}
