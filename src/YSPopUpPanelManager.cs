/*
 * Keeps a stack of open popup panels. It turns the scene's tk2dUIManager off while any popup is
 * open and back on when the last one closes. Pressing the B key closes the top panel if that panel
 * allows escaping.
 */
using UnityEngine;

public class YSPopUpPanelManager : MonoBehaviour
{
    public static YSPopUpPanelManager Instance;
    protected YSStack m_panelStack = new YSStack();
    public int PanelStackCount
    {
        get { return m_panelStack.Count; }
    }

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {
            Back();
        }
    }

    public void OnOpenPopUpPanel(YSPopUpPanel panel)
    {
        m_panelStack.Push(panel, true);

        tk2dUIManager tk2dManager = (tk2dUIManager)FindObjectOfType(typeof(tk2dUIManager));
        if (tk2dManager != null)
        {
            tk2dManager.enabled = false;
        }
    }

    public void OnClosePopUpPanel()
    {
        // The guard stops a close with no open panel from popping an empty stack, while the UI
        // manager is still re-enabled.
        if(m_panelStack.Count > 0)
        {
            m_panelStack.Pop();
        }

        if(m_panelStack.Count == 0)
        {
            tk2dUIManager tk2dManager = (tk2dUIManager) FindObjectOfType(typeof(tk2dUIManager));
            if (tk2dManager != null)
            {
                tk2dManager.enabled = true;
            }
        }
    }

    /// <summary>
    /// Returns true only when the top panel is escapable and its Close was called; the panel is
    /// peeked here, not popped.
    /// </summary>
    public bool Back()
    {
        YSPopUpPanel panel = null;
        if (m_panelStack.Count > 0)
        {
            panel = (YSPopUpPanel)m_panelStack.Peek();
            if (panel.m_isEscapable)
            {
                panel.Close();
                return true;
            }
        }

        return false;
    }
}
