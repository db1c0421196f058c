/*
 * Abstract stage that gives the current and next enemy and word, and counts its waves. Subclasses
 * supply the lookups and fill m_waveList.
 */
using System.Collections.Generic;
using UnityEngine;

// 스테이지 추상 클래스
public abstract class YSStage
{
    protected List<YSEnemyInfo> m_waveList;

    public abstract YSEnemyInfo GetCurrentEnemyInfo();

    public abstract YSWordInfo GetCurrentWordInfo();

    public abstract YSEnemyInfo GetNextEnemy();

    public abstract YSWordInfo GetNextWord();

    public int TotalWaveCount
    {
        // Reads m_waveList directly, so a subclass must assign it before the count is read.
        get { return m_waveList.Count; }
    }
}
