/*
 * Shows or hides this object's mesh by whether its position, projected by the main camera, lies
 * vertically within the screen plus a margin, checked every frame.
 */
using UnityEngine;

public class YSMapActiveInRange : MonoBehaviour
{

    GameObject m_gameObject;
    Transform m_transform;
    MeshRenderer m_renderer;

    public float m_margin;
    public Vector3 m_minRange;
    public Vector3 m_maxRange;

    bool doActive = true;

    void Awake()
    {
        m_gameObject = this.gameObject;
        m_transform = this.transform;
        m_renderer = GetComponent<MeshRenderer>();
    }

    void Update()
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(m_transform.position);

        // Only the y coordinate is tested, and both bounds are exclusive.
        if (screenPos.y < Screen.height + m_margin && screenPos.y > 0 - m_margin)
        {
            m_renderer.enabled = true;
        }
        else
        {
            m_renderer.enabled = false;
        }
    }
}
