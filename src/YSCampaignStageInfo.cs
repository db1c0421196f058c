/*
 * Holds campaign data for one stage: a list of enemies, each with a character code, a rare flag
 * and question words resolved from YSWordDataManager. GetEnemyInfo and GetWordKey return null or
 * an empty key past the end of their lists, while GetWordInfo indexes directly. GetAllWordInfoList
 * joins every enemy's words, in enemy order, into a new list.
 */
using UnityEngine;
using System.Collections.Generic;

public class YSEnemyInfo
{
	protected CharacterCodes m_characterCode;
	protected bool m_isRare;
	protected List<YSWordInfo> m_questionWordList = new List<YSWordInfo>();

	public CharacterCodes CharacterCode
	{
		get { return m_characterCode; }
		set { m_characterCode = value; }
	}
	public bool IsRare
	{
		get { return m_isRare; }
		set { m_isRare = value; }
	}

	public void AddWordInfo(string key)
	{
		// Unknown keys are ignored. The list stores the YSWordInfo objects held by the word
		// manager.
		if( !YSWordDataManager.HasKey(key) ) return;
		m_questionWordList.Add( YSWordDataManager.GetWordInfo(key) );
	}

	public string GetWordKey(int questionIdx)
	{
		string wordKey = string.Empty;
		if( m_questionWordList.Count > questionIdx ) {
			wordKey = m_questionWordList[questionIdx].m_key;
		}
		return wordKey;
	}

	/// <summary>
	/// Returns the enemy's own list, so changes made by callers alter this enemy.
	/// </summary>
	public List<YSWordInfo> GetWordList() { return m_questionWordList; }
	public int GetWordCount() { return m_questionWordList.Count; }
	public YSWordInfo GetWordInfo(int idx) { return m_questionWordList[idx]; }
}



public class YSStageInfo
{
	protected List<YSEnemyInfo> m_enemyInfoList = new List<YSEnemyInfo>();

	public void AddEnemyInfo(YSEnemyInfo info)
	{
		m_enemyInfoList.Add(info);
	}

	public YSEnemyInfo GetEnemyInfo(int idx)
	{
		YSEnemyInfo info = null;
		// Only an index past the end yields null; a negative index throws.
		if( m_enemyInfoList.Count > idx ) {
			info = m_enemyInfoList[idx];
		}
		return info;
	}
	public int GetEnemyCount() { return m_enemyInfoList.Count; }

	public List<YSEnemyInfo> GetAllEnemyInfoList() { return m_enemyInfoList; }
	public List<YSWordInfo> GetAllWordInfoList()
	{
		List<YSWordInfo> list = new List<YSWordInfo>();
		foreach( YSEnemyInfo enemyInfo in m_enemyInfoList ) {
			list.AddRange( enemyInfo.GetWordList() );
		}
		return list;
	}

	/// <summary>
	/// Returns true as soon as any enemy is rare; a stage with no enemies gives false.
	/// </summary>
	public bool IsRareCharacterInSTage()
	{
		for( int idx=0; idx<m_enemyInfoList.Count; idx++ ) {
			if( m_enemyInfoList[idx].IsRare ) return true;
		}
		return false;
	}
}
