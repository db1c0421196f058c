/*
 * Walks the enemies of one campaign stage, and the words of each enemy, as a cursor over
 * YSCampaignStageDataManager. Lookups use the chapter, the stage and the player's current
 * language. GetNextEnemy and GetNextWord move the enemy or word index forward and return null when
 * the list ends. The GetCurrent methods read the item under the cursor again. Words are resolved
 * by key through YSWordDataManager.
 */
using UnityEngine;

public class YSCampaignStage : YSStage
{
    protected int m_chapterIdx;
    protected int m_stageIdx;
    protected int m_currentEnemyIdx;
    protected int m_currentWordIdx;

    public YSCampaignStage(int chapterIdx, int stageIdx)
    {
        m_chapterIdx = chapterIdx;
        m_stageIdx = stageIdx;
        // Both cursors start at -1, so the first GetNextEnemy or GetNextWord call lands on index
        // 0.
        m_currentEnemyIdx = -1;
        m_currentWordIdx = -1;
    }

    public int ChapterIdx
    {
        get
        {
            return m_chapterIdx;
        }
    }

    public int StageIdx
    {
        get
        {
            return m_stageIdx;
        }
    }

    public override YSEnemyInfo GetCurrentEnemyInfo()
    {
        return YSCampaignStageDataManager.GetEnemyInfo(YSPlayerManager.Instance.CurrentLanguageType, m_chapterIdx, m_stageIdx, m_currentEnemyIdx);
    }

    public override YSWordInfo GetCurrentWordInfo()
    {
        string wordKey = YSCampaignStageDataManager.GetWordKey(YSPlayerManager.Instance.CurrentLanguageType, m_chapterIdx, m_stageIdx, m_currentEnemyIdx, m_currentWordIdx);

        if(!YSWordDataManager.HasKey(wordKey))
        {
            return null;
        }

        return YSWordDataManager.GetWordInfo(wordKey);
    }

    public override YSEnemyInfo GetNextEnemy()
    {
        m_currentEnemyIdx++;

        if (m_currentEnemyIdx >= YSCampaignStageDataManager.GetEnemyCount(YSPlayerManager.Instance.CurrentLanguageType, m_chapterIdx, m_stageIdx))
        {
            return null;
        }

        // Moving to a new enemy restarts its word cursor, so the next GetNextWord returns that
        // enemy's first word.
        m_currentWordIdx = -1;
        return YSCampaignStageDataManager.GetEnemyInfo(YSPlayerManager.Instance.CurrentLanguageType, m_chapterIdx, m_stageIdx, m_currentEnemyIdx);
    }

    public override YSWordInfo GetNextWord()
    {
        m_currentWordIdx++;

        if (m_currentWordIdx >= YSCampaignStageDataManager.GetWordCount(YSPlayerManager.Instance.CurrentLanguageType, m_chapterIdx, m_stageIdx, m_currentEnemyIdx))
        {   
            return null;
        }

        string wordKey = YSCampaignStageDataManager.GetWordKey(YSPlayerManager.Instance.CurrentLanguageType, m_chapterIdx, m_stageIdx, m_currentEnemyIdx, m_currentWordIdx);

        // A key missing from YSWordDataManager yields null, which is the same result as reaching
        // the end of the word list.
        if (!YSWordDataManager.HasKey(wordKey))
        {
            return null;
        }

        return YSWordDataManager.GetWordInfo(wordKey);
    }
}
