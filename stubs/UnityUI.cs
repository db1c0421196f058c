// Stand-in for Unity UI (UnityEngine.UI): the controls keep what the scripts set; clicks come from the player.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public float alpha = 1f;

		/// <summary>
		/// Sets alpha at once and ignores duration and ignoreTimeScale, where Unity fades over the
		/// duration.
		/// </summary>
		public void CrossFadeAlpha(float targetAlpha, float duration, bool ignoreTimeScale) { alpha = targetAlpha; }
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		float m_fillAmount = 1f;

		public float fillAmount
		{
			get { return m_fillAmount; }
			set { m_fillAmount = Mathf.Clamp(value, 0f, 1f); }
		}
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool m_isOn = true;

		public bool isOn
		{
			get { return m_isOn; }
			set
			{
				if (m_isOn == value) return;
				m_isOn = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;
			public Sprite image;
			public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
		}

		public class DropdownEvent : UnityEvent<int> { }
		public DropdownEvent onValueChanged = new DropdownEvent();
		public List<OptionData> options = new List<OptionData>();
		int m_value;

		public int value
		{
			get { return m_value; }
			set
			{
				int newValue = Mathf.Clamp(value, 0, options.Count - 1);
				if (m_value == newValue) return;
				m_value = newValue;
				onValueChanged.Invoke(newValue);
			}
		}
	}
}
