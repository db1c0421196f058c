/*
 * Stage intro panel that opens with a title. Calling Open without an argument shows an empty
 * title.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSStageStartPanel : YSPanel
{
	public static YSStageStartPanel Instance;

	public Text m_stageTitleText;
	
	protected void Awake()
	{
		base.Awake();
		
		Instance = this;
	}

	public void ShowTitleText(string title)
	{
		m_stageTitleText.text = title;

	}

	void ShowCutFrame()
	{
	}

	public void Open (string title = "")
	{
		base.Open();

		ShowTitleText(title);
		ShowCutFrame();
	}
}
