/*
 * Extension methods for UI Image and Text. One group sets alpha through DOTween fades that last
 * half a second, and another sets it to 1 or 0 at once. The methods also switch the image's
 * GameObject on or off, fill a Text from LanguageManager by TextID, and type text out through a
 * coroutine that runs on CoroutineManager.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class Extension
{
    /// <summary>
    /// Fades the image out.
    /// </summary>
    public static Tweener Hide(this Image Image)
    {
        return Image.DOFade(0, 0.5f);
    }

    /// <summary>
    /// Fades the image in.
    /// </summary>
    public static Tweener Show(this Image Image)
    {
        return Image.DOFade(1, 0.5f);
    }

    public static void Visiable(this Image Image)
    {
        Color l_Color = Image.color;
        l_Color.a = 1;
        Image.color = l_Color;
    }

    public static void InVisiable(this Image Image)
    {
        Color l_Color = Image.color;
        l_Color.a = 0;
        Image.color = l_Color;
    }

    public static void SetActive(this Image Image, bool Value)
    {
        Image.gameObject.SetActive(Value);
    }

    public static void SetText(this Text Text, TextID ID)
    {
        Text.text = LanguageManager.Instance.GetText(((int)ID).ToString());
    }

    /// <summary>
    /// Types the text out, one letter at a time, over Time seconds.
    /// </summary>
    public static void SetChatText(this Text Text, string Content, float Time)
    {
        // The coroutine runs on CoroutineManager's object, so the typing goes on however the
        // Text's own object changes; two calls on one Text both write to it.
        CoroutineManager.Instance.StartCoroutine(TypeText(Text, Content, Time));
    }

    private static IEnumerator TypeText(Text Text, string Content, float Time)
    {
        // The interval is Time divided by the letter count, so 10 letters over 2 seconds waits 0.2
        // s after each. Empty Content skips the loop and leaves the old text in place.
        // WaitForSeconds counts scaled time.
        float l_Interval = Content.Length > 0 ? Time / Content.Length : 0;
        for (int i = 1; i <= Content.Length; i++)
        {
            Text.text = Content.Substring(0, i);
            yield return new WaitForSeconds(l_Interval);
        }
    }
}
