/*
 * Counts the Text on the same GameObject from a start value to an end value at a fixed rate per
 * second over a set time. It can also play a particle effect and a sound, format with group
 * separators, and let a mouse click skip the count. When the loop ends, the text always shows the
 * end value.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class YSNumberCounting : MonoBehaviour {
    [SerializeField]
    private float m_startValue;
    [SerializeField]
    private float m_endValue;
    [SerializeField]
    private float m_countingTime;
    [SerializeField]
    private ParticleSystem m_countingEffect;
    [SerializeField]
    private AudioClip m_countingFx;
    [SerializeField]
    private bool m_isSkipable;
    [SerializeField]
    private bool m_useComma;

    private float m_currentValue;
    private Text m_uiText;

    public float StartValue
    {
        set { m_startValue = value; }
    }

    public float EndValue
    {
        set { m_endValue = value; }
    }

    public float CountingTime
    {
        set { m_countingTime = value; }
    }

    private void Awake()
    {
        // If the Text is missing, RefreshUI does nothing.
        m_uiText = GetComponent<Text>();
    }

    public void RefreshUI()
    {
        if(m_uiText != null)
        {
            if (m_useComma)
                m_uiText.text = String.Format("{0:N0}", (int)m_currentValue);
            else
                m_uiText.text = ((int)m_currentValue).ToString();
        }
    }

    public void StartCounting(float startValue, float endValue, float time)
    {
        m_startValue = startValue;
        m_endValue = endValue;
        m_countingTime = time;

        // The sound plays once, at the start of the count.
        YSSoundManager.Instance.PlayFx(m_countingFx);

        StartCoroutine(CoCounting());
    }

    public IEnumerator CoCounting()
    {
        if(m_countingEffect != null)
            m_countingEffect.Play();

        // Rate per second: counting from 0 to 100 over 2 s gives 50, which is about 0.83 per frame
        // at 60 fps.
        float amount = (m_endValue - m_startValue) / m_countingTime;

        m_currentValue = m_startValue;

        while(true)
        {
            // Yields first, so the value first changes on the next frame.
            yield return null;

            if (m_startValue > m_endValue)
            {
                // The clamp range follows the direction of the count, so the value cannot pass the
                // end, and reaching the end stops the loop.
                m_currentValue = Mathf.Clamp(m_currentValue + (amount * Time.deltaTime), m_endValue, m_startValue);

                if (m_currentValue <= m_endValue)
                    break;
            }
            else
            {
                m_currentValue = Mathf.Clamp(m_currentValue + (amount * Time.deltaTime), m_startValue, m_endValue);

                if (m_currentValue >= m_endValue)
                    break;
            }

            // Not reached on the frame that hits the end; the lines after the loop show the end
            // value.
            RefreshUI();

            if (m_isSkipable)
            {
                if(Input.GetMouseButtonDown(0))
                {
                    break;
                }
            }
        }

        // While counting, the shown value is truncated, for example 99.7 shows as 99, so the exact
        // end value is set here.
        m_currentValue = m_endValue;

        RefreshUI();

        if (m_countingEffect != null)
            m_countingEffect.Stop();
    }
}
