/*
 * Parses campaign JSON into a per-language tree of chapters, stages, enemies and word keys, and
 * answers index lookups into that tree. LoadData resolves each word ID through YSWordDataManager,
 * so the word data must be loaded first; otherwise every word is skipped. Lookups chain through
 * YSChapterInfo, YSStageInfo and YSEnemyInfo. GetChapterInfo returns null for an unknown language
 * or an index past the end, and the methods that chain through it then fail on that null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class YSCampaignStageDataManager
{
	protected static Dictionary<LanguageTypes, List<YSChapterInfo>> m_chapterInfoListDict = new Dictionary<LanguageTypes, List<YSChapterInfo>>();

	
	public static void LoadData(LanguageTypes langType, string dataFilePath)
	{
		LoadData( langType, new TextAsset( System.IO.File.ReadAllText( dataFilePath ) ) );
	}

	public static void LoadData(LanguageTypes langType, TextAsset allDataText)
	{
		// Reloading a language empties its existing list in place, so afterwards the list holds
		// only the chapters from this load.
		if( m_chapterInfoListDict.ContainsKey(langType) ) m_chapterInfoListDict[langType].Clear();
		else {
			List<YSChapterInfo> list = new List<YSChapterInfo>();
			m_chapterInfoListDict.Add( langType, list );
		}

		Hashtable hash = (Hashtable)YSMiniJSON.JsonDecode( allDataText.text );
		ArrayList chapterList = (ArrayList)hash["Chapters"];
		for( int chapterIdx=0; chapterIdx<chapterList.Count; chapterIdx++ ) {
			YSChapterInfo chapterInfo = new YSChapterInfo();

			ArrayList stageList = (ArrayList)((Hashtable)chapterList[chapterIdx])["Stages"];
			for( int stageIdx=0; stageIdx<stageList.Count; stageIdx++ ) {
				Hashtable hashStage = (Hashtable)stageList[stageIdx];
				YSStageInfo stageInfo = new YSStageInfo();

				ArrayList enemyList = (ArrayList)hashStage["Enemies"];
				for( int enemyIdx=0; enemyIdx<enemyList.Count; enemyIdx++ ) {
					Hashtable hashEnemy = (Hashtable)enemyList[enemyIdx];
					YSEnemyInfo enemyInfo = new YSEnemyInfo();
					// Enum.Parse throws when the CharacterCode string names no CharacterCodes
					// member.
					enemyInfo.CharacterCode = (CharacterCodes)System.Enum.Parse( typeof(CharacterCodes), hashEnemy["CharacterCode"].ToString() );
					if( hashEnemy.ContainsKey("IsRare") ) {	// 아직 추가되지 않은 이전 버전의 플레이스홀더 데이터 처리 때문에 있는 것임. 현재 플레이스홀더 데이터에는 있음.
						// Only "Y", in any case, marks an enemy as rare; any other value leaves it
						// false.
						enemyInfo.IsRare = hashEnemy["IsRare"].ToString().ToUpper() == "Y" ? true : false;
					}

					ArrayList wordList = (ArrayList)hashEnemy["Words"];
					for( int wordIdx=0; wordIdx<wordList.Count; wordIdx++ ) {
						Hashtable hashWord = (Hashtable)wordList[wordIdx];

						// IDs are lowercased to match the word dictionary, whose keys are
						// lowercased when loaded.
						string wordKey = hashWord["ID"].ToString().ToLower();
						// A word is dropped if its ID is unknown, if its localized string is
						// empty, or if that string is longer than 12 characters (a 13-letter word
						// is skipped). An enemy can therefore end up with no words.
						if( !YSWordDataManager.HasKey(wordKey) ) continue;
						if( string.IsNullOrEmpty(YSWordDataManager.GetWordInfo(wordKey).GetLocalizedWordString(langType)) ) continue;
						if( YSWordDataManager.GetWordInfo(wordKey).GetLocalizedWordString(langType).Length > 12 ) continue;

						enemyInfo.AddWordInfo( wordKey );
					}

					stageInfo.AddEnemyInfo( enemyInfo );
				}

				chapterInfo.AddStageInfo( stageInfo );
			}

			m_chapterInfoListDict[langType].Add( chapterInfo );
		}
	}
	
	/// <summary>
	/// Throws for a language that was never loaded, unlike GetChapterInfo, which returns null.
	/// </summary>
	public static int GetChapterCount(LanguageTypes langType) { return m_chapterInfoListDict[langType].Count; }

	public static YSChapterInfo GetChapterInfo(LanguageTypes langType, int chapterIdx)
	{
		YSChapterInfo chapterInfo = null;
		// Only indices past the end are caught; a negative chapterIdx reaches the list indexer and
		// throws.
		if( m_chapterInfoListDict.ContainsKey(langType) == false || m_chapterInfoListDict[langType].Count <= chapterIdx ) return chapterInfo;
		chapterInfo = m_chapterInfoListDict[langType][chapterIdx];
		return chapterInfo;
	}

	public static int GetLastStageIdx(LanguageTypes langType, int chapterIdx)
	{
		// For example, a chapter with 5 stages gives 4.
		return GetChapterInfo(langType, chapterIdx).GetStageCount() - 1;
	}

	public static int GetStageCount(LanguageTypes langType, int chapterIdx) { return m_chapterInfoListDict[langType][chapterIdx].GetStageCount(); }

	public static int GetEnemyCount(LanguageTypes langType, int chapterIdx, int stageIdx)
	{
		return GetChapterInfo(langType, chapterIdx).GetStageInfo(stageIdx).GetEnemyCount();
	}

	public static int GetWordCount(LanguageTypes langType, int chapterIdx, int stageIdx, int enemyIdx)
	{
		return GetChapterInfo(langType, chapterIdx).GetStageInfo(stageIdx).GetEnemyInfo(enemyIdx).GetWordCount();
	}

	public static YSEnemyInfo GetEnemyInfo(LanguageTypes langType, int chapterIdx, int stageIdx, int enemyIdx)
	{
		return GetChapterInfo(langType, chapterIdx).GetStageInfo(stageIdx).GetEnemyInfo(enemyIdx);
	}

	public static string GetWordKey(LanguageTypes langType, int chapterIdx, int stageIdx, int enemyIdx, int wordIdx)
	{
		return GetEnemyInfo(langType, chapterIdx, stageIdx, enemyIdx).GetWordKey(wordIdx);
	}

	public static string GetRandomWord(LanguageTypes langType, int chapterIdx)
	{
		YSChapterInfo chapterInfo = m_chapterInfoListDict[langType][chapterIdx];
		// Random.Range with ints excludes the upper bound, so each level picks a valid index. If
		// an enemy has no words, the word index is 0 and the list indexer throws. The returned
		// string uses the player's current language rather than langType.
		YSStageInfo stageInfo = chapterInfo.GetStageInfo( Random.Range(0, chapterInfo.GetStageCount()) );
		YSEnemyInfo enemyInfo = stageInfo.GetEnemyInfo( Random.Range(0, stageInfo.GetEnemyCount()) );
		YSWordInfo wordInfo = enemyInfo.GetWordInfo( Random.Range(0, enemyInfo.GetWordCount()) );
		return wordInfo.GetLocalizedWordString( YSPlayerManager.Instance.CurrentLanguageType );
	}
}
