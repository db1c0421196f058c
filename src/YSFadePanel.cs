/*
 * Full-screen fade built on CrossFadeAlpha over a set of images. FadeOut brings them from clear to
 * opaque and leaves the panel open, so the screen stays covered. FadeIn starts from opaque, clears
 * over the duration, then closes the panel. The Immediately variants set the alpha with a zero
 * duration. Callers can yield on the Co versions to wait until a fade finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class YSFadePanel : YSPopUpPanel {
    public static YSFadePanel Instance;
    public Image[] m_fadeImageList;

    protected void Awake()
    {
        base.Awake();
        Instance = this;
    }
    
    public void FadeInImmediately()
    {
        base.Close();

        if (m_fadeImageList != null)
        {
            for(int idx = 0; idx < m_fadeImageList.Length; idx++)
            {
                m_fadeImageList[idx].CrossFadeAlpha(0f, 0f, true);
            }
        }
    }

    public void FadeOutImmediately()
    {
        base.Open();

        if(m_fadeImageList != null)
        {
            for(int idx = 0; idx < m_fadeImageList.Length; idx++)
            {
                m_fadeImageList[idx].CrossFadeAlpha(1f, 0f, true);
            }
        }
    }

    public void FadeIn(float duration)
    {
        StartCoroutine(CoFadeIn(duration));
    }

    public void FadeOut(float duration)
    {
        StartCoroutine(CoFadeOut(duration));
    }

    public IEnumerator CoFadeIn(float duration)
    {
        base.Open();

        if (m_fadeImageList != null)
        {
            for (int idx = 0; idx < m_fadeImageList.Length; idx++)
            {
                // Forcing the alpha to opaque first makes each fade start from the same value,
                // whatever state the images were in. The third argument, true, tells the
                // cross-fade to ignore the time scale.
                m_fadeImageList[idx].CrossFadeAlpha(1f, 0f, true);
                m_fadeImageList[idx].CrossFadeAlpha(0f, duration, true);
            }
        }

        yield return new WaitForSeconds(duration);

        // The panel is closed only after the duration, so the images keep blocking the screen
        // until the fade ends.
        base.Close();
    }

    public IEnumerator CoFadeOut(float duration)
    {
        base.Open();

        if (m_fadeImageList != null)
        {
            for (int idx = 0; idx < m_fadeImageList.Length; idx++)
            {
                m_fadeImageList[idx].CrossFadeAlpha(0f, 0f, true);
                m_fadeImageList[idx].CrossFadeAlpha(1f, duration, true);
            }
        }

        yield return new WaitForSeconds(duration);
    }
}
