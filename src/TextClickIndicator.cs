/*
 * Bobs the arrow 4 units above its starting y and back, 0.25 s each way, repeating through the Up
 * and Down completion callbacks.
 */
using UnityEngine;

public class TextClickIndicator : MonoBehaviour
{

    public RectTransform arrow;

    float originalY;

    float gap = 4f;

    // Start is called before the first frame update
    void Start()
    {

        originalY = arrow.anchoredPosition.y;
        Up();
    }

    void Up()
    {

        LeanTween.moveY(arrow, originalY + gap, 0.25f).setOnComplete(Down);
    }

    void Down()
    {

        LeanTween.moveY(arrow, originalY, 0.25f).setOnComplete(Up);
    }
}
