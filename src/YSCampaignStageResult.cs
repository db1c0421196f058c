using System;
using UnityEngine;

// 스테이지 별 클리어 정보를 담는 클래스
[Serializable]
public class YSCampaignStageResult
{
	/// <summary>
	/// Highest grade reached on this stage, stored as a serialized field.
	/// </summary>
	public int m_bestGrade;

	public YSCampaignStageResult(int grade)
	{
		m_bestGrade = grade;
	}

	public int BestGrade
    {
        get { return m_bestGrade; }
        set { m_bestGrade = value; }
    }
}
