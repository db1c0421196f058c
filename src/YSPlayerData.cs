/*
 * Holds one player's progress: a hint count, best stage results keyed by language, chapter and
 * stage, and per-language lists of collected word keys and characters. The adders create a
 * language's list on first use and skip duplicates. Lookups return null, false or zero for
 * languages never seen. Stage results drive unlocking: a chapter or stage becomes playable when
 * the one before it has a best grade above zero.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class YSPlayerData
{
    public int m_hintCount;
    /// <summary>
    /// Relies on YSCampaignStageKey value equality, since every lookup builds a new key.
    /// </summary>
    public Dictionary<YSCampaignStageKey, YSCampaignStageResult> m_campaignStageResultDict = new Dictionary<YSCampaignStageKey, YSCampaignStageResult>();
    public Dictionary<LanguageTypes, List<string>> m_myWordKeyDict = new Dictionary<LanguageTypes, List<string>>();
    public Dictionary<LanguageTypes, List<CharacterCodes>> m_myCharacterDict = new Dictionary<LanguageTypes, List<CharacterCodes>>();

    public YSPlayerData()
    {
        // Requires YSGameManager.Instance to exist when this object is constructed.
        m_hintCount = YSGameManager.Instance.m_baseHintCount;
    }

    public int HintCount
    {
        get { return m_hintCount; }
        set { m_hintCount = value; }
    }

    public void SetCampaignStageResult(LanguageTypes langType, int chapterIdx, int stageIdx, YSCampaignStageResult stageResult)
    {
        YSCampaignStageKey key = new YSCampaignStageKey(langType, chapterIdx, stageIdx);
        // The first result for a stage is stored as given; later ones only raise BestGrade, so
        // their other fields are not kept.
        if (!m_campaignStageResultDict.ContainsKey(key))
        {
            m_campaignStageResultDict.Add(key, stageResult);
        }
        else
        {
            m_campaignStageResultDict[key].BestGrade = Mathf.Max(m_campaignStageResultDict[key].BestGrade, stageResult.BestGrade);
        }
    }

    public YSCampaignStageResult GetStageResult(LanguageTypes langType, int chapterIdx, int stageIdx)
    {
        YSCampaignStageKey key = new YSCampaignStageKey(langType, chapterIdx, stageIdx);
        if (m_campaignStageResultDict.ContainsKey(key))
        {
            return m_campaignStageResultDict[key];
        }
        else return null;
    }

    public int GetStageResultCount(LanguageTypes langType)
    {
        // Counts stored stage keys for the language, whatever their grade.
        return m_campaignStageResultDict.Keys.Count(key => key.m_languageType == langType);
    }

    public void AddWordKey(LanguageTypes langType, string wordKey)
    {
        if (!m_myWordKeyDict.ContainsKey(langType))
        {
            var wordKeyList = new List<string>();
            m_myWordKeyDict.Add(langType, wordKeyList);
        }

        if (!m_myWordKeyDict[langType].Contains(wordKey))
        {
            m_myWordKeyDict[langType].Add(wordKey);
        }
    }

    public bool HasWordKey(LanguageTypes langType, string wordKey)
    {
        if (!m_myWordKeyDict.ContainsKey(langType))
        {
            return false;
        }
        else return m_myWordKeyDict[langType].Contains(wordKey);
    }

    public int WordCount(LanguageTypes langType)
    {
        if (!m_myWordKeyDict.ContainsKey(langType))
        {
            return 0;
        }
        else return m_myWordKeyDict[langType].Count;
    }

    public void AddCharacter(LanguageTypes langType, CharacterCodes characterCode)
    {
        if (!m_myCharacterDict.ContainsKey(langType))
        {
            var characterList = new List<CharacterCodes>();
            m_myCharacterDict.Add(langType, characterList);
        }

        if (!m_myCharacterDict[langType].Contains(characterCode))
        {
            m_myCharacterDict[langType].Add(characterCode);
        }
    }

    public bool HasCharacter(LanguageTypes langType, CharacterCodes characterCode)
    {
        if (!m_myCharacterDict.ContainsKey(langType))
        {
            return false;
        }
        else return m_myCharacterDict[langType].Contains(characterCode);
    }

    /// <summary>
    /// Walks down from the last chapter and returns the first chapter whose preceding chapter has its
    /// last stage graded above zero. Chapter 0 is the fallback, and its own check never runs.
    /// </summary>
    public int GetLastPlayableChapterIdx(LanguageTypes langType)
    {
        for (int chapterIdx = YSCampaignStageDataManager.GetChapterCount(langType) - 1; chapterIdx > 0; chapterIdx--)
        {
            // Looks up the last stage of the previous chapter, using that chapter's stage count
            // from the data manager.
            var stageResult = 
                GetStageResult(langType, chapterIdx - 1, 
                    YSCampaignStageDataManager.GetChapterInfo(langType, chapterIdx - 1).GetStageCount() - 1);
            if (stageResult != null)
            {
                if(stageResult.BestGrade > 0)
                {
                    return chapterIdx;
                }  
            }   
        }

        return 0;
    }

    public int GetLastPlayableStageIdx(LanguageTypes langType, int chapterIdx)
    {
        // Example: with 5 stages and only stages 0 and 1 graded, stageIdx 4 and 3 find no result,
        // then stageIdx 2 finds stage 1 graded and returns 2.
        for (int stageIdx = YSCampaignStageDataManager.GetChapterInfo(langType, chapterIdx).GetStageCount() - 1; stageIdx > 0; stageIdx--)
        {
            var stageResult = GetStageResult(langType, chapterIdx, stageIdx - 1);
            if (stageResult != null)
            {
                if (stageResult.BestGrade > 0)
                {
                    return stageIdx;
                }
            }
        }

        // Reached when no earlier stage has a positive grade, leaving stage 0 as the only playable
        // one.
        return 0;
    }
}
