/*
 * Shop row that stores an in-app product id and passes it to YSIAPManager.BuyProductID when
 * clicked. This class does not write its price, icon or amount fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSHintIAPScrollItem : MonoBehaviour {
    public string m_iapItemId;
    public Text m_priceText;
    public Image m_iconImage;
    public Text m_amountText;

    public string IAPItemId
    {
        get { return m_iapItemId; }
        set { m_iapItemId = value; }
    }

    public void OnButtonClicked()
    {
        YSIAPManager.Instance.BuyProductID(m_iapItemId);
    }
}
