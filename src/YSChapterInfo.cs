/*
 * Holds the ordered stages of one chapter, filled through AddStageInfo. It looks up stages by
 * index and gathers the words and enemy character codes of every stage.
 */
using System.Collections.Generic;
using UnityEngine;

// 챕터 정보를 담는 클래스
public class YSChapterInfo
{
    protected List<YSStageInfo> m_stageInfoList = new List<YSStageInfo>();

    public YSChapterInfo()
    {

    }

    public void AddStageInfo(YSStageInfo info)
    {
        m_stageInfoList.Add(info);
    }

    public YSStageInfo GetStageInfo(int idx)
    {
        YSStageInfo info = null;

        // An index at or past the end yields null instead of an exception.
        if (m_stageInfoList.Count > idx)
            info = m_stageInfoList[idx];

        return info;
    }

    public int GetStageCount()
    {
        return m_stageInfoList.Count;
    }

    public List<YSWordInfo> GetAllWordInfoList()
    {
        List<YSWordInfo> wordInfoList = new List<YSWordInfo>();

        foreach(YSStageInfo stageInfo in m_stageInfoList)
        {
            // Words are joined in stage order, and duplicates across stages are kept.
            wordInfoList.AddRange(stageInfo.GetAllWordInfoList());
        }

        return wordInfoList;
    }

    public List<CharacterCodes> GetAllCharacterCodeList()
    {
        List<CharacterCodes> characterCodeList = new List<CharacterCodes>();

        foreach(YSStageInfo stageInfo in m_stageInfoList)
        {
            foreach(YSEnemyInfo enemyInfo in stageInfo.GetAllEnemyInfoList())
            {
                // The Contains check keeps each code once, in the order it first appears.
                if (!characterCodeList.Contains(enemyInfo.CharacterCode))
                    characterCodeList.Add(enemyInfo.CharacterCode);
            }
        }

        return characterCodeList;
    }
}
