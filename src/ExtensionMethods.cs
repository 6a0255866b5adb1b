using UnityEngine;

public static class ExtensionMethods {

    public static SpriteRenderer GetSpriteRenderer(this GameObject go) {
        return go.GetComponent<SpriteRenderer>();
    }

    public static RectTransform GetRectTransform(this GameObject go) {
        return go.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Moves the world position by dx on x.
    /// </summary>
    public static void PlusX(this GameObject go, float dx) {
        Vector3 pos = go.transform.position;
        go.transform.position = new Vector3(pos.x + dx, pos.y, pos.z);
    }

    public static void SetX(this GameObject go, float x) {
        Vector3 pos = go.transform.position;
        go.transform.position = new Vector3(x, pos.y, pos.z);
    }

    /// <summary>
    /// Seconds as minutes:seconds, e.g. 90 gives "1:30" and 5 gives "0:05".
    /// </summary>
    public static string ToTimeFormat(this int seconds) {
        return (seconds / 60) + ":" + (seconds % 60).ToString("00");
    }
}
