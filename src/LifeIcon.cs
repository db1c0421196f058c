/*
 * Swaps one UI image between two assigned sprites, so a single icon can be shown as on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeIcon : MonoBehaviour {
    public Image m_iconImage;
    public Sprite m_onSprite;
    public Sprite m_offSprite;

	public void On()
    {
        m_iconImage.sprite = m_onSprite;
    }

    public void Off()
    {
        m_iconImage.sprite = m_offSprite;
    }
}
