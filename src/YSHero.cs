/*
 * Plays the idle clip on the hero's sprite animator at start, and switches to the success or fail
 * clip on request. The static Instance points to the hero that woke most recently.
 */
using UnityEngine;

public class YSHero : MonoBehaviour
{
	public static YSHero Instance;

	public tk2dSpriteAnimator m_bodySprite;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		m_bodySprite.Stop();
		m_bodySprite.Play("hero_idle");
	}

	public void Success()
	{
		m_bodySprite.Stop();
		m_bodySprite.Play("hero_success");
	}

	public void Fail()
	{
		m_bodySprite.Stop();
		m_bodySprite.Play("hero_fail");
	}
}
