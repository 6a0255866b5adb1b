/*
 * Clickable item icon that stores an item type and ID, hands the resolved item to the current
 * Model on click, and can bounce in after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemIcon : MonoBehaviour
{
    ItemType itemType;
    string itemID;
    void Awake()
    {

    }
    // Update is called once per frame
    void Update()
    {
        
    }
    public void SetItemID(ItemType type, string id)
    {
        itemType = type;
        itemID = id;
    }
    public void ItemClick()
    {
        Model.Current.SetItem(ItemManager.GetItem(itemType, itemID));

    }

    public void MakeItBounce(float delayTime)
    {
        // Activated first, because a coroutine cannot start on an inactive object. The tween then
        // scales from the current scale up to one.
        gameObject.SetActive(true);
        StartCoroutine(Bounce(delayTime));
    }
    IEnumerator Bounce(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        LeanTween.scale(gameObject.GetComponent<RectTransform>(), Vector3.one, .5f).setEaseOutBack();

    }
}
