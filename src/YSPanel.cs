using UnityEngine;

// 모든 팝업 창의 기반이 되는 클래스
public class YSPanel : MonoBehaviour {
    // 패널을 연다
	public virtual void Open()
    {
        // Opening also moves the panel back to the parent's origin.
        m_gameObject.SetActive(true);
        m_transform.localPosition = Vector3.zero;
    }

    // 패널을 닫는다.
    public virtual void Close()
    {
        m_gameObject.SetActive(false);
    }

    /// <summary>
    /// Subclasses must call this from their own Awake because it is not virtual. Without it,
    /// m_gameObject and m_transform stay null.
    /// </summary>
    protected void Awake()
    {
        m_gameObject = gameObject;
        m_transform = transform;
    }

    protected GameObject m_gameObject;
    protected Transform m_transform;
}
