/*
 * Sets the stage background sprite. The collection is chosen by the chapter's enum value, and the
 * sprite name is the lowercased chapter name plus a suffix. Stage indexes above 6 use "_01" and
 * the rest use "_00". For example, stage 7 gives "<chapter>_01" and stage 6 gives "<chapter>_00".
 */
using UnityEngine;

public class YSStageBackground : MonoBehaviour
{
	public tk2dSprite m_sprite;

	public tk2dSpriteCollection[] spriteCollectionList;

	void Awake()
	{
		m_sprite = GetComponent<tk2dSprite>();
	}

	public void SetBackground(ChapterTypes chapterType, int stageIdx)
	{
		m_sprite.Collection = spriteCollectionList[(int)chapterType].spriteCollection;
		m_sprite.SetSprite(chapterType.ToString().ToLower() + "_" + ((stageIdx > 6) ? "01" : "00"));
	}
}
