/*
 * Confirm or cancel popup. Open sets the message and stores the callbacks, and each button runs
 * its callback and then closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSDialogPanel : YSPopUpPanel {
    public static YSDialogPanel Instance;
    public Text m_contentText;

    public System.Action OnConfirm;
    public System.Action OnCancel;

    protected void Awake()
    {
        base.Awake();
        Instance = this;
    }

    public void Open(string content, System.Action confirmMethod, System.Action cancelMethod = null)
    {
        base.Open();

        m_contentText.text = content;

        // Both callbacks are cleared first, so a cancel callback from an earlier Open cannot fire
        // when this call passes none.
        OnConfirm = null;
        OnCancel = null;

        OnConfirm = confirmMethod;

        if (cancelMethod != null)
            OnCancel = cancelMethod;
    }

    public void OnConfirmButtonClicked()
    {
        if (OnConfirm != null)
            OnConfirm();

        // Close runs after the callback, so if the callback reopens this dialog, it is closed
        // again right away.
        Close();
    }

    public void OnCancelButtonClicked()
    {
        if(OnCancel != null)
            OnCancel();

        Close();
    }
}
