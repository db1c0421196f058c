/*
 * Base class for popups. It reports each open and close to YSPopUpPanelManager.
 */
using UnityEngine;

// 팝업 형식의 창들의 기본 클래스
public class YSPopUpPanel : YSPanel
{
    public bool m_isEscapable;

    protected void Awake()
    {
        base.Awake();
    }

    public override void Open()
    {
        // Reopening a popup that is already open closes it first, so the manager gets a close
        // before the new open.
        if(m_gameObject.activeSelf)
        {
            Close();
        }

        base.Open();

        YSPopUpPanelManager.Instance.OnOpenPopUpPanel(this);
    }

    public override void Close()
    {
        base.Close();

        YSPopUpPanelManager.Instance.OnClosePopUpPanel();
    }

    public virtual void OnCloseButtonClicked()
    {
        Close();
    }
}
