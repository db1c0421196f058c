/*
 * One scroll row that holds two collected-word items, left and right. YSWordTab fills them.
 */
using UnityEngine;

public class YSVocabularyScrollItem : MonoBehaviour
{
	public YSCollectedWordItem m_leftItem;
	public YSCollectedWordItem m_rightItem;
}
