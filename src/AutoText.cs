using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types a line into a Text one letter at a time, on a coroutine of the Text itself. One line
/// types at a time: a new TypeText stops the one before.
/// </summary>
public class AutoText {

    const float letterTime = 0.04f;

    static Text typingText;
    static Coroutine typing;

    /// <summary>
    /// False once the line is complete, stopped, or its Text is gone.
    /// </summary>
    public static bool IsRunning {
        get { return typing != null && typingText != null; }
    }

    public static void TypeText(Text text, string content, float delay) {
        StopAutoText();
        text.text = string.Empty;
        typingText = text;
        typing = text.StartCoroutine(Type(text, content, delay));
    }

    public static void StopAutoText() {
        if (typing != null && typingText != null)
            typingText.StopCoroutine(typing);
        typing = null;
        typingText = null;
    }

    static IEnumerator Type(Text text, string content, float delay) {
        yield return new WaitForSeconds(delay);
        for (int i = 1; i <= content.Length; i++) {
            text.text = content.Substring(0, i);
            yield return new WaitForSeconds(letterTime);
        }
        typing = null;
        typingText = null;
    }
}
