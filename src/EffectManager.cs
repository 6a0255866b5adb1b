using UnityEngine;

/// <summary>
/// One-shot star effects; each copy removes itself after 2 s.
/// </summary>
public class EffectManager {

    const float lifeTime = 2f;

    public static void AddStarsEffect(Vector3 position, float scale = 1) {
        GameObject stars = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Effects/Stars"), position, Quaternion.identity);
        stars.transform.localScale = new Vector3(scale, scale, scale);
        Object.Destroy(stars, lifeTime);
    }

    public static void AddStarsUIEffect(Vector3 position, float scale) {
        GameObject stars = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Effects/StarsUI"), position, Quaternion.identity);
        stars.transform.localScale = new Vector3(scale, scale, scale);
        Object.Destroy(stars, lifeTime);
    }

    /// <summary>
    /// The prefab's Canvas child holds the stars as its first child; position is their anchored
    /// position. "center" anchors them to the middle of the screen.
    /// </summary>
    public static void AddStarsUIEffect2(Vector2 position, float scale, string anchor = "") {
        GameObject effect = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Effects/StarsUI2"));
        RectTransform stars = effect.GetComponentInChildren<Canvas>().transform.GetChild(0).GetComponent<RectTransform>();

        stars.anchoredPosition = position;
        stars.localScale = new Vector3(scale, scale, scale);
        if (anchor == "center") {
            stars.anchorMin = new Vector2(0.5f, 0.5f);
            stars.anchorMax = new Vector2(0.5f, 0.5f);
        }

        Object.Destroy(effect, lifeTime);
    }
}
