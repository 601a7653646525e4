using UnityEngine;
using TMPro;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 색상들을 쉽게 처리하는 유틸리티
/// </summary>
public static class ColorUtil
{
    /// <summary>
    /// 스프라이트의 알파를 Lerp
    /// </summary>
    /// <param name="sr">스프라이트 렌더러</param>
    /// <param name="startAlpha">시작 알파</param>
    /// <param name="endAlpha">끝 알파</param>
    /// <param name="duration">지속시간</param>
    /// <returns>코루틴</returns>
    public static System.Collections.IEnumerator AlphaLerp(SpriteRenderer sr, float startAlpha, float endAlpha, float duration)
    {
        float time = Time.time;

        while (true)
        {
            float delta = (Time.time - time) / duration;
            SetAlpha(sr, Mathf.Lerp(startAlpha, endAlpha, delta));

            if (delta > 1)
            {
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// 스프라이트의 알파를 Lerp
    /// </summary>
    /// <param name="sr">스프라이트 렌더러</param>
    /// <param name="startAlpha">시작 알파</param>
    /// <param name="endAlpha">끝 알파</param>
    /// <param name="duration">지속시간</param>
    /// <returns>코루틴</returns>
    public static System.Collections.IEnumerator AlphaLerp(SpriteRenderer[] sr, float startAlpha, float endAlpha, float duration)
    {
        float time = Time.time;

        while (true)
        {
            float delta = (Time.time - time) / duration;
            SetAlpha(sr, Mathf.Lerp(startAlpha, endAlpha, delta));

            if (delta > 1)
            {
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// SpriteRenderer의 알파 변경.
    /// [해당 알파만 변경]
    /// </summary>
    public static void SetAlpha(SpriteRenderer sr, float alpha)
    {
        sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, alpha);
    }

    /// <summary>
    /// SpriteRenderer[]의 알파 변경.
    /// </summary>
    public static void SetAlpha(SpriteRenderer[] sr, float alpha)
    {
        for (int i = 0; i < sr.Length; i++)
        {
            SetAlpha(sr[i], alpha);
        }
    }

    /// <summary>
    /// 텍스트 알파 지정
    /// </summary>
    /// <param name="text">수정할 text</param>
    /// <param name="alpha">알파</param>
    public static void SetAlpha(TextMeshPro text, float alpha)
    {
        text.color = new Color(text.color.r, text.color.g, text.color.b, alpha);
    }

    /// <summary>
    /// 텍스트 알파 지정
    /// </summary>
    /// <param name="text">수정할 text</param>
    /// <param name="alpha">알파</param>
    public static void SetAlpha(TextMeshPro[] text, float alpha)
    {
        for (int i = 0; i < text.Length; i++)
        {
            SetAlpha(text[i], alpha);
        }
    }

    /// <summary>
    /// 이미지 알파 지정
    /// </summary>
    /// <param name="image">수정할 image</param>
    /// <param name="alpha">알파</param>
    public static void SetAlpha(this Image image, float alpha)
    {
        image.color = new Color(image.color.r, image.color.g, image.color.b, alpha);
    }

    /// <summary>
    /// Image의 알파 변경.
    /// </summary>
    public static void SetAlpha(Image[] image, float alpha)
    {
        for (int i = 0; i < image.Length; i++)
        {
            SetAlpha(image[i], alpha);
        }
    }
}
