/*
 * One scroll row holding two character cells, which the character tab fills as a pair.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class YSCharacterScrollItem : MonoBehaviour {
    public YSCollectedCharacterItem m_leftItem;
    public YSCollectedCharacterItem m_rightItem;
}
