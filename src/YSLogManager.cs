/*
 * Appends log lines to an on-screen UI Text through a static instance; nothing happens when no
 * Text is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSLogManager : MonoBehaviour
{
    public static YSLogManager Instance;
    public Text m_logText;

    void Awake()
    {
        Instance = this;
    }

    public void AddLog(string log)
    {
        if (m_logText != null)
        {
            // The text keeps growing, and each entry is preceded by a newline and a carriage
            // return.
            m_logText.text = m_logText.text + "\n\r" + log;
        }
    }
}
