/*
 * A single tappable letter block. It caches its text mesh, UI item and toggle at Awake, shows its
 * letter, and keeps its input enabled only while toggled on.
 */
using UnityEngine;

public class YSWordBlock : MonoBehaviour
{
	private char m_letter;
	private tk2dUIItem m_uiItem;
	private tk2dUIToggleButton m_toggleButton;
	private TextMesh m_textMesh;

	public char Letter
	{
		get {return m_letter;}
	}

	protected void Awake()
	{
		m_textMesh = GetComponentInChildren<TextMesh>();
		m_uiItem = GetComponent<tk2dUIItem>();
		m_toggleButton = GetComponent<tk2dUIToggleButton>();
	}

	public void SetLetter(char letter)
	{
		m_letter = letter;
		// The stored letter and the displayed text are always set together.
		m_textMesh.text = letter.ToString();
	}

	public void SetToggle(bool isOn)
	{
		m_toggleButton.IsOn = isOn;
		// Toggling off also disables the UI item, so a used block takes no more presses.
		m_uiItem.enabled = isOn;
	}

	public bool IsOn()
	{
		return m_toggleButton.IsOn;
	}
}
