/*
 * Lays out a question's letters on a fixed set of word blocks in random order, then passes each
 * tapped letter to YSStageManager. The Reset coroutine hides all blocks, deals the letters one by
 * one with a pop-in tween, and only then sets IsReady. Press and click handlers are attached while
 * the pack is enabled. Pressed blocks are remembered so a wrong answer can shake them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class YSWordBlockPack : MonoBehaviour
{
	public YSWordBlock[] m_wordBlockList;

	public bool IsReady
	{
		get { return m_isReady; }
	}
	private bool m_isReady = false;

	private List<tk2dUIItem> m_pressedButtonList = new List<tk2dUIItem>();

	void Awake()
	{
	}
	
	/// <summary>
	/// Handlers are added each time the object is enabled and removed again by OnDisable.
	/// </summary>
	void OnEnable()
	{
		for(int i = 0 ; i < m_wordBlockList.Length ; i++)
		{
			// Handlers are added in OnEnable and removed in OnDisable, so repeated enabling does
			// not stack duplicate handlers.
			m_wordBlockList[i].GetComponent<tk2dUIItem>().OnDownUIItem += OnWordBlockButtonPressed;
			m_wordBlockList[i].GetComponent<tk2dUIItem>().OnClickUIItem += OnWordBlockButtonClicked;

			m_wordBlockList[i].GetComponent<tk2dUIItem>().enabled = true;

			// reset the rotation 
			m_wordBlockList[i].transform.rotation = Quaternion.identity;
		}
	}
	
	void OnDisable()
	{
		// Disabling clears readiness, so a later Reset must run again before IsReady is true.
		m_isReady = false;

		for(int i = 0 ; i < m_wordBlockList.Length ; i++)
		{
			m_wordBlockList[i].GetComponent<tk2dUIItem>().OnDownUIItem -= OnWordBlockButtonPressed;
			m_wordBlockList[i].GetComponent<tk2dUIItem>().OnClickUIItem -= OnWordBlockButtonClicked;
		}
	}

	public void ResetBlocks(bool enable)
	{
		// Clears the press history, so a later shake only affects blocks pressed after this call.
		m_pressedButtonList.Clear();

		for(int i = 0 ; i < m_wordBlockList.Length ; i++)
		{
			m_wordBlockList[i].GetComponent<tk2dUIItem>().enabled = enable;
			m_wordBlockList[i].SetToggle(enable);
		}
	}

	// reset and mix position when the game scene started
	public IEnumerator Reset(string question)
	{

		// deactivate all
		for(int i = 0 ; i < m_wordBlockList.Length ; i++)
		{
			// All blocks are hidden first, so each reappears only when its letter is dealt.
			m_wordBlockList[i].gameObject.SetActive(false);
		}

		// Letters are drawn without replacement from this pool. The question needs at least as
		// many letters as there are blocks.
		List<char> letterList = question.ToCharArray().ToList();
		
		for(int i = 0 ; i < m_wordBlockList.Length ; i++)
		{
			// Random.Range with ints excludes the upper bound. For "CAT" the first pick is index
			// 0, 1 or 2, and each pick shrinks the pool by one.
			int letterIdx = Random.Range(0, letterList.Count);

			m_wordBlockList[i].SetLetter(letterList[letterIdx]);
			letterList.RemoveAt(letterIdx);

			m_wordBlockList[i].gameObject.SetActive(true);
			
			m_wordBlockList[i].SetToggle(true);
			
			// Each block scales up from zero with an overshooting ease over 0.7 seconds.
			iTween.ScaleFrom(m_wordBlockList[i].gameObject, iTween.Hash("x", 0, "y", 0, "easetype", iTween.EaseType.easeOutBack, "time", 0.7f));
			
			// The 0.05-second pause staggers the blocks. Ten blocks take about 0.5 seconds to
			// deal.
			yield return new WaitForSeconds(0.05f);
		}

		// IsReady turns true only after every block has a letter.
		m_isReady = true;
	}

	void OnWordBlockButtonPressed(tk2dUIItem item)
	{
		for(int i = 0 ; i < m_wordBlockList.Length ; i++)
		{
			GameObject button = m_wordBlockList[i].gameObject;

			if(button == item.gameObject)
			{
				// The pressed block moves to z = -1 so it draws in front. All other blocks go back
				// to z = 0.
				button.transform.localPosition = new Vector3(button.transform.localPosition.x, button.transform.localPosition.y, -1.0f);
			}
			else
			{
				button.transform.localPosition = new Vector3(button.transform.localPosition.x, button.transform.localPosition.y, 0.0f);
			}
		}
	}
	
	void OnWordBlockButtonClicked(tk2dUIItem item)
	{
		StartCoroutine(TryAnswer(item));
	}

	IEnumerator TryAnswer(tk2dUIItem item)
	{
		var wordBlock = item.GetComponent<YSWordBlock>();

		// While the question is invalid, the tapped block is switched back on and no letter is
		// sent.
		if(YSStageManager.Instance.IsQuetionInvalid())
		{
			wordBlock.SetToggle(true);
		}
		else
		{
			// The press is recorded before the letter is sent, so ShakePressedButtons can include
			// it.
			m_pressedButtonList.Add(item);
			wordBlock.SetToggle(false);

			YSStageManager.Instance.TryAnswerLetter(wordBlock.Letter);
		}

		yield return null;
	}

	public void ShakePressedButtons()
	{
		float shakeTime = 1.0f;

		for(int i = 0 ; i < m_pressedButtonList.Count ; i++)
		{
			// Every pressed block shakes up to 30 degrees around z for one second.
			iTween.ShakeRotation(m_pressedButtonList[i].gameObject, new Vector3(0, 0, 30.0f), shakeTime);
		}
	}

	public void ResetPressedButtons()
	{
	}
}
