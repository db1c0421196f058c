/*
 * Holds a Spine idle animation name, a move animation name, a head slot name, a head attachment
 * name and a move speed set in the inspector, and caches the SkeletonAnimation on the same
 * GameObject when Start runs.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class TestCharacter : MonoBehaviour
{
    [SpineAnimation]
    public string idleAnimationName;

    public string moveAnimationName;

    [Range(0f, 10f)]
    public float moveSpeed;

    [SpineSlot]
    public string headSlotName;

    // Attachment names are dependent on the skin, slot, and attachment source.
    [SpineAttachment(slotField: "headSlotName")]
    public string headAttachmentName;

    protected SkeletonAnimation m_skeletonAnimation;

    void Start()
    {
        // GetComponent returns null when this GameObject has no SkeletonAnimation, and the field
        // stays unset until Start has run.
        m_skeletonAnimation = GetComponent<SkeletonAnimation>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {

        }
    }
}
