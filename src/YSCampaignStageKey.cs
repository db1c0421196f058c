/// <summary>
/// Identifies a campaign stage by language, chapter and stage index, with value equality so that
/// separately built instances find the same dictionary entry.
/// </summary>
[System.Serializable]
public class YSCampaignStageKey
{
    public LanguageTypes m_languageType;
    public int m_chapterIdx;
    public int m_stageIdx;

   	public YSCampaignStageKey(LanguageTypes languageType, int chapterIdx, int stageIdx)
    {
        this.m_languageType = languageType;
        this.m_chapterIdx = chapterIdx;
        this.m_stageIdx = stageIdx;
    }

    public override bool Equals(object otherObj)
    {
        // A null argument or any other type gives false.
        var otherKey = otherObj as YSCampaignStageKey;
        if( otherKey == null ) { return false; }
        return m_languageType.Equals(otherKey.m_languageType) &&
                m_chapterIdx == otherKey.m_chapterIdx &&
                m_stageIdx == otherKey.m_stageIdx;
    }

    /// <summary>
    /// Int32 hashes equal their value, so chapter 2, stage 5 contributes 2 ^ 5 = 7 before the
    /// language hash is mixed in.
    /// </summary>
    public override int GetHashCode()
    {
        return 
            m_languageType.GetHashCode() ^
            m_chapterIdx.GetHashCode() ^
            m_stageIdx.GetHashCode();
    }
}
