/*
 * Base class for collection tabs. It holds the row prefab, whose tag keys the row pool, and a Show
 * for subclasses to fill the list.
 */
using UnityEngine;

public class YSCollectionTab : MonoBehaviour {
    public string itemTagName;
    public GameObject m_scrollItemPrefab;

    public virtual void Show()
    {
        
    }
}
