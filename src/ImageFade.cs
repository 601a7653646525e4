using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A full-screen image: FadeOut turns it opaque and FadeIn clear over m_Duration, in unscaled time
/// so it also runs while the game is paused.
/// </summary>
public class ImageFade : Fade
{
    public Image m_Image;

    private void Awake()
    {
        if (m_Image == null)
            m_Image = GetComponent<Image>();
    }

    public override IEnumerator UpdateFade()
    {
        // Set before the first yield, so Fade.Wait called right after sees it playing.
        m_IsPlaying = true;
        float from = m_IsFadeIn ? 1 : 0;
        float to = m_IsFadeIn ? 0 : 1;
        m_Image.enabled = true;
        m_Image.SetAlpha(from);
        yield return null;
        float t = 0;
        while (t < 1)
        {
            t = m_Duration > 0 ? t + Time.unscaledDeltaTime / m_Duration : 1;
            m_Image.SetAlpha(Mathf.Lerp(from, to, t));
            yield return null;
        }
        // A clear image is switched off so it hides nothing.
        m_Image.enabled = !m_IsFadeIn;
        m_IsPlaying = false;
    }
}
