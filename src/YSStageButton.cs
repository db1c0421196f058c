/*
 * Drives one world-map stage button from the player's saved results. SetIdx has to set the chapter
 * and stage before Start, because Start calls SetState. SetState chooses Cleared, Playable or
 * Locked, then sets the toggle index, the grade animation and the label, and enables clicks unless
 * the stage is locked. A click moves the stage sign to this button. For a playable stage it also
 * disables the button, stores the indices on the player manager and loads the battle.
 */
using UnityEngine;

public class YSStageButton : MonoBehaviour
{
	/// <summary>
	/// These values are cast to the toggle button's Index, so their order must match the toggle's
	/// states.
	/// </summary>
	public enum States
	{
		Locked = 0,
		Playable,
		Cleared,
	}

	public TextMesh m_stageNumberText;
	public tk2dSpriteAnimator m_gradeSprite;

	public AudioClip m_clickFx;

	int m_chapterIdx;
	public int ChapterIdx { get { return m_chapterIdx; } }
	int m_stageIdx;
	public int StageIdx { get { return m_stageIdx; } }

	[HideInInspector] public GameObject m_gameObject;
	[HideInInspector] public Transform m_transform;

	tk2dUIMultiStateToggleButton m_toggleButton;
	tk2dUIItem m_uiItem;



	void Awake()
	{
		m_gameObject = this.gameObject;
		m_transform = this.transform;
		m_uiItem = GetComponent<tk2dUIItem>();

		m_toggleButton = GetComponent<tk2dUIMultiStateToggleButton>();
	}

	void Start()
	{
		SetState();
	}

	public void SetIdx(int chapterIdx, int stageIdx)
	{
		m_chapterIdx = chapterIdx;
		m_stageIdx = stageIdx;
	}
	

	public void OnButtonClicked()
	{
		YSWorldMapManager.Instance.SetCurrentStageSignPosition(this.m_transform.position);

		if( IsPlayableStage() ) {
			m_uiItem.enabled = false;

			YSPlayerManager.Instance.CurrentChapterIdx = m_chapterIdx;
			YSPlayerManager.Instance.CurrentStageIdx = m_stageIdx;
			YSWorldMapSceneManager.Instance.ToBattleScene();
		}
	}

	public void OnStateToggle()
	{
		SetState();
	}	

	void SetState()
	{
		if( IsClearedStage() ) {
			m_toggleButton.Index = (int)States.Cleared;
			m_uiItem.enabled = true;
			m_gradeSprite.gameObject.SetActive(true);
			m_gradeSprite.Stop();
			// The clip name comes from the best grade; for example, grade 3 plays "grade_3".
			m_gradeSprite.Play( "grade_" + GetClearGrade().ToString() );
			// Cleared stages show one-based chapter and stage, so indices 1 and 2 show "2-3";
			// playable stages show only the stage number.
			m_stageNumberText.text = ( m_chapterIdx + 1 ).ToString() + "-" + ( m_stageIdx + 1 ).ToString();
		}
		else if( IsPlayableStage() ) {
			m_toggleButton.Index = (int)States.Playable;
			m_uiItem.enabled = true;
			m_gradeSprite.gameObject.SetActive(false);
			m_stageNumberText.text = ( m_stageIdx + 1 ).ToString();
		}
		else {
			m_toggleButton.Index = (int)States.Locked;
			m_gradeSprite.gameObject.SetActive(false);
			m_uiItem.enabled = false;
			m_stageNumberText.text = string.Empty;
		}
	}

	int GetClearGrade()
	{
		YSCampaignStageResult result = YSPlayerManager.Instance.GetStageResult( YSPlayerManager.Instance.CurrentLanguageType, m_chapterIdx, m_stageIdx );
		// Gives -1 when there is no result; SetState only calls this after confirming a result
		// exists.
		if( result == null ) return -1;
		return result.BestGrade;
	}

	bool IsClearedStage()
	{
		if( YSPlayerManager.Instance.GetStageResult(YSPlayerManager.Instance.CurrentLanguageType, m_chapterIdx, m_stageIdx) != null ) return true;
		return false;
	}

	/// <summary>
	/// A stage is playable if it is cleared, if it is the very first stage, if it opens a chapter
	/// whose previous chapter's last stage is cleared, or if the previous stage in the same chapter
	/// is cleared.
	/// </summary>
	bool IsPlayableStage()
	{
		if( IsClearedStage() ) return true;
		if( m_chapterIdx == 0 && m_stageIdx == 0 ) return true;
		// The earlier return for chapter 0, stage 0 keeps m_chapterIdx-1 from becoming -1 on this
		// path.
		if( m_stageIdx == 0 &&
		   	YSPlayerManager.Instance.GetStageResult(YSPlayerManager.Instance.CurrentLanguageType, m_chapterIdx-1, YSCampaignStageDataManager.GetChapterInfo(YSPlayerManager.Instance.CurrentLanguageType, m_chapterIdx-1).GetStageCount() - 1 ) != null
		  ) {
			return true;
		}
		else if( YSPlayerManager.Instance.GetStageResult(YSPlayerManager.Instance.CurrentLanguageType, m_chapterIdx, m_stageIdx-1) != null	) return true;
		return false;
	}

	bool IsBossStage()
	{
		// The last stage of a chapter counts as the boss stage; with 5 stages, that is index 4.
		if( m_stageIdx == YSCampaignStageDataManager.GetChapterInfo(YSPlayerManager.Instance.CurrentLanguageType, m_chapterIdx).GetStageCount() - 1 ) return true;
		return false;
	}
}
