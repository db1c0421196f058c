/*
 * Scrolls a target transform by mouse or touch drag, with inertia and an elastic pull back into
 * bounds. Each Update turns drag movement into a per-axis speed and direction and moves the target
 * at once. That speed then decays by a resistance value each frame while still moving the target.
 * When an axis has stopped and nothing is pressed, it eases toward the correction points. Last,
 * the position is hard-clamped between the limit points. Drag input is ignored while a pop-up
 * panel is stacked, but inertia and easing go on.
 */
using UnityEngine;

public class YSElasticScroller : MonoBehaviour
{

    public Camera m_targetCamera;
    public Transform m_targetTransform;
    
    public Transform m_bottomLeftCorrectPointTransform;
    public Transform m_topRightCorrectPointTransform;
    public Transform m_bottomLeftLimitPointTransform;
    public Transform m_topRightLimitPointTransform;
    
    public bool m_enableVerticalScroll = true;
    public bool m_enableHorizontallScroll = false; // 디폴트.
    public float m_touchScrollResistValue = 0.0f;
    public float m_keyboardScrollSpeed = 0.0f;
    public float m_keyboardScrollResistValue = 0.0f;
    public float m_lerpScrollSpeed = 0.0f;

    private bool m_isTouchPressed = false;
    /// <summary>
    /// Magnitude per axis, kept non-negative; the sign comes from the matching direction field.
    /// </summary>
    private Vector2 m_currentScrollSpeed;
    public float m_touchScrollSpeedRate = 2.0f;
    /// <summary>
    /// Directions are cast to int and multiplied into the speed when translating.
    /// </summary>
    private VerticalDirections m_verticalScrollDirection = VerticalDirections.Up;
    private HorizontalDirections m_horizontalScrollDirection = HorizontalDirections.Right;

    private float lerpScrollSpeed = 0;
    /// <summary>
    /// Used with the camera's orthographic size to convert pixels to world units.
    /// </summary>
    private float m_screenHalfHeight = 0.0f;
    private Vector2 m_lastTouchScrollSpeed = new Vector2();

    /// <summary>
    /// Vector2.zero marks that no sample has been taken since the button was last up.
    /// </summary>
    private Vector2 prevMousePosition = Vector2.zero;

    void Awake()
    {
        // Integer division: a 1081-pixel-high screen gives 540.
        m_screenHalfHeight = Screen.height / 2;
    }

    void Update()
    {
        // Reset each frame; only a held button with no pop-up open sets it back to true.
        m_isTouchPressed = false;
        if (YSPopUpPanelManager.Instance.PanelStackCount <= 0)
        {

            if (Input.GetMouseButton(0))
            {
                Vector2 moveVector = Vector2.zero;
                // The first held frame only records the position, so no jump comes from a stale
                // sample.
                if (prevMousePosition != Vector2.zero)
                {
                    moveVector = (Vector2)Input.mousePosition - prevMousePosition;
                    prevMousePosition = (Vector2)Input.mousePosition;
                    if (moveVector.magnitude > 0)
                    {
                        if (m_enableHorizontallScroll)
                        {
                            if (moveVector.x > 0) m_horizontalScrollDirection = HorizontalDirections.Right;
                            else if (moveVector.x < 0) m_horizontalScrollDirection = HorizontalDirections.Left;
                            // Example: a 10-pixel drag with orthographic size 5, half height 540
                            // and rate 2 gives 10 * 5 / 540 * 2 ≈ 0.185 world units.
                            m_currentScrollSpeed.x = Mathf.Abs(moveVector.x * m_targetCamera.orthographicSize / m_screenHalfHeight * m_touchScrollSpeedRate);
                        }

                        if (m_enableVerticalScroll)
                        {
                            if (moveVector.y > 0) m_verticalScrollDirection = VerticalDirections.Up;
                            else if (moveVector.y < 0) m_verticalScrollDirection = VerticalDirections.Down;
                            m_currentScrollSpeed.y = Mathf.Abs(moveVector.y * m_targetCamera.orthographicSize / m_screenHalfHeight * m_touchScrollSpeedRate);
                        }

                        // Moves by the full per-frame amount during the drag, without deltaTime
                        // scaling.
                        m_targetTransform.Translate(new Vector3(
                             m_currentScrollSpeed.x * (int)m_horizontalScrollDirection
                            , m_currentScrollSpeed.y * (int)m_verticalScrollDirection, 0));
                    }
                    else
                    {
                        // A held but motionless pointer cancels the speed, so releasing after a
                        // pause gives no inertia.
                        m_currentScrollSpeed = Vector2.zero;
                        m_horizontalScrollDirection = HorizontalDirections.None;
                        m_verticalScrollDirection = VerticalDirections.None;
                    }
                }
                else
                {
                    prevMousePosition = (Vector2)Input.mousePosition;
                }
                m_isTouchPressed = true;
            }
            else
            {
                prevMousePosition = Vector2.zero;
            }
        }


        if (m_currentScrollSpeed.x > 0)
        {
            // Mobile platforms use the touch resistance, others the keyboard value; the speed
            // drops by resistance times deltaTime and stops at zero.
            float deltaScrollResistValue = Application.isMobilePlatform ? m_touchScrollResistValue : m_keyboardScrollResistValue;

            m_currentScrollSpeed.x = Mathf.Clamp(m_currentScrollSpeed.x - deltaScrollResistValue * Time.deltaTime, 0, float.PositiveInfinity);
            m_targetTransform.Translate(new Vector3(
                m_currentScrollSpeed.x * (int)m_horizontalScrollDirection * Time.deltaTime
                , 0));


        }
        else if (!m_isTouchPressed)
        {
            // Easing back only starts once inertia on this axis has run out and nothing is
            // pressed.
            if (m_targetTransform.position.x < m_bottomLeftCorrectPointTransform.position.x)
            {
                // Lerp covers the fraction deltaTime * m_lerpScrollSpeed of the gap; with 0.02 s
                // and speed 5 that is 10% per frame, so the approach slows as it closes.
                float lerpPos = Mathf.Lerp(m_targetTransform.position.x, m_bottomLeftCorrectPointTransform.position.x,
                                    Time.deltaTime * m_lerpScrollSpeed);
                m_targetTransform.position = new Vector3(lerpPos, m_targetTransform.position.y, m_targetTransform.position.z);
            }
            else if (m_targetTransform.position.x > m_topRightCorrectPointTransform.position.x)
            {
                float lerpPos = Mathf.Lerp(m_targetTransform.position.x, m_topRightCorrectPointTransform.position.x,
                        Time.deltaTime * m_lerpScrollSpeed);
                m_targetTransform.position = new Vector3(lerpPos, m_targetTransform.position.y, m_targetTransform.position.z);
            }
        }
 
        // The vertical axis repeats the horizontal inertia and easing steps independently.
        if (m_currentScrollSpeed.y > 0)
        {
            float deltaScrollResistValue = Application.isMobilePlatform? m_touchScrollResistValue : m_keyboardScrollResistValue;

            m_currentScrollSpeed.y = Mathf.Clamp(m_currentScrollSpeed.y - deltaScrollResistValue * Time.deltaTime, 0, float.PositiveInfinity);
            m_targetTransform.Translate(new Vector3(0, m_currentScrollSpeed.y * (int)m_verticalScrollDirection * Time.deltaTime));
        }
        else if (!m_isTouchPressed)
        {
            if (m_targetTransform.position.y < m_bottomLeftCorrectPointTransform.position.y)
            {
                float lerpPos = Mathf.Lerp(m_targetTransform.position.y, m_bottomLeftCorrectPointTransform.position.y
                                    , Time.deltaTime * m_lerpScrollSpeed);
                m_targetTransform.position = new Vector3(m_targetTransform.position.x, lerpPos, m_targetTransform.position.z);
            }
            else if(m_targetTransform.position.y > m_topRightCorrectPointTransform.position.y )
            {
                float lerpPos = Mathf.Lerp(m_targetTransform.position.y, m_topRightCorrectPointTransform.position.y 
                                    , Time.deltaTime * m_lerpScrollSpeed);
                m_targetTransform.position = new Vector3(m_targetTransform.position.x, lerpPos, m_targetTransform.position.z);
            }
        }

        // The hard clamp runs last on every frame, so drag, inertia and easing all end inside the
        // limit rectangle; z is kept.
        m_targetTransform.position = new Vector3(Mathf.Clamp(m_targetTransform.position.x, m_bottomLeftLimitPointTransform.position.x, m_topRightLimitPointTransform.position.x),
            Mathf.Clamp(m_targetTransform.position.y, m_bottomLeftLimitPointTransform.position.y, m_topRightLimitPointTransform.position.y),
            m_targetTransform.position.z);
    }
}
