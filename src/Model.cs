/*
 * Draws the dressed character as stacked sprite layers, one per clothing type or accessory slot,
 * with extra back layers for head, ear, hair and outer items. SetItem works as a toggle: choosing
 * the item already shown takes it off, and choosing another puts it on its layer. Putting items on
 * also keeps a dress apart from a top or bottom and refreshes the back image. Each change is
 * mirrored into WardrobeKeeper, which Start hands the model to. Reset clears the layers and
 * WardrobeKeeper together.
 */
using System.Collections.Generic;
using UnityEngine;

public class Model : MonoBehaviour
  {
    [SerializeField]  private GameObject hairLayer;
    [SerializeField]  private GameObject dressLayer;
    [SerializeField]  private GameObject topLayer;
    [SerializeField]  private GameObject bottomLayer;
    [SerializeField]  private GameObject outerLayer;
    [SerializeField]  private GameObject socksLayer;
    [SerializeField]  private GameObject shoesLayer;
    [SerializeField]  private GameObject headLayer;
    [SerializeField]  private GameObject handLayer;
    [SerializeField]  private GameObject earLayer;
    [SerializeField]  private GameObject necklaceLayer;
    [SerializeField]  private GameObject bagLayer;
    [SerializeField]  private GameObject eyeLayer;
    [SerializeField]  private GameObject scarfLayer;

    [SerializeField]  private GameObject headLayerBack;
    [SerializeField]  private GameObject earLayerBack;
    [SerializeField]  private GameObject hairLayerBack;
    [SerializeField]  private GameObject outerLayerBack;

    private Sprite spritenull;
    /// <summary>
    /// Finds the object named Model on every access without caching it, and throws if no such
    /// object exists.
    /// </summary>
    public static Model Current
    { 
        get{ 
          GameObject obj = GameObject.Find("Model");
          return obj.GetComponent<Model>();
        }
    }

    void Start ()
    {
      WardrobeKeeper.ApplyToModel();
    }


    public void SetItem (Item item){
      if (item == null)
      {
        Debug.Log("Item could not be null");
        return;
      }

      //init
      GameObject firstLayer      = GetItemLayer(item.type,item.accesoriessLayer);
      GameObject backLayer       = null;

      if (firstLayer == null)
      {
        Debug.Log("No layer found");
        return;
      }
      
      // Only head, ear, hair and outer layers have a back counterpart, so for any other type
      // backLayer stays null even when needBackImage is set.
      if (item.needBackImage){
        backLayer       = GetBackLayer(firstLayer);
      }

      // Loaded by item id under Resources/Model. The back image uses the same id followed by
      // _Back.
      Sprite sprite   = Resources.Load<Sprite>("Model/"+item.id); //model


      //set data
      firstLayer.transform.localPosition = item.position;

      // Choosing the item already shown takes it off. Hair is never left bare: it returns to
      // Hair_1 instead of being removed from WardrobeKeeper.
      if (firstLayer.GetComponent<SpriteRenderer>().sprite == sprite) //same model click
      {
        RemoveItem(item.type, item.accesoriessLayer);

        if (item.type == ItemType.HAIR){
          SetDefaultHairSprite();
        }else{
          WardrobeKeeper.Remove(item);
        }

        return;
      }

      
      //user can only choose either one of them
      firstLayer.GetComponent<SpriteRenderer>().sprite   = sprite; 
      // A dress cannot be worn with a top or bottom. For example, picking a dress while wearing a
      // top and bottom clears both of those layers.
      if (item.type == ItemType.DRESS){
        RemoveItem(ItemType.TOP);   
        RemoveItem(ItemType.BOTTOM);    
      }
      if ( (item.type == ItemType.TOP) || (item.type == ItemType.BOTTOM))
      {
        RemoveItem(ItemType.DRESS);
      }


      // Clears the back sprite left by the previous item on this layer before the new back sprite,
      // if any, is set below.
      RemoveBackLayer(firstLayer);
      EffectManager.AddStarsEffect(firstLayer.transform.position,1f);

      SoundManager.PlaySFX(SoundManager.instance.changeClothes,0.7f);
      if(backLayer!= null){
          Sprite backSprite   = Resources.Load<Sprite>("Model/"+item.id+"_Back"); //model
          backLayer.GetSpriteRenderer().sprite = backSprite;
          backLayer.transform.localPosition = item.backImagePositon;
      }

      // Reached only when an item is put on, because the take-off path above returns before this
      // line.
      WardrobeKeeper.Keep(item);
    }



    /// <summary>
    /// Returns null for unlisted types, and for ACCESSORIES with NONE or an unlisted slot. SetItem
    /// treats null as having no layer.
    /// </summary>
    private GameObject GetItemLayer(ItemType type, AccessoriesType accType = AccessoriesType.NONE){
      
      GameObject firstLayer = null;
      switch (type)
      {
        case ItemType.HAIR:
        firstLayer = hairLayer;
        break;

        case ItemType.DRESS:
        firstLayer = dressLayer;
        break;

        case ItemType.TOP:
        firstLayer = topLayer;
        break;
        
        case ItemType.BOTTOM:
        firstLayer = bottomLayer;
        break;

        case ItemType.OUTER:
        firstLayer = outerLayer;
        break;
        
        case ItemType.SOCKS:
        firstLayer = socksLayer;
        break;

        case ItemType.SHOES:
        firstLayer = shoesLayer;
        break;

        case ItemType.ACCESSORIES:
        if (accType == AccessoriesType.HEAD){
          firstLayer = headLayer;
        }else if (accType == AccessoriesType.HAND){
          firstLayer = handLayer;
        }else if (accType == AccessoriesType.EAR){
          firstLayer = earLayer;
        }else if (accType == AccessoriesType.NECKLACE){
          firstLayer = necklaceLayer;
        }else if (accType == AccessoriesType.BAG){
          firstLayer = bagLayer;
        }else if (accType == AccessoriesType.EYE){
          firstLayer = eyeLayer;
        }else if (accType == AccessoriesType.SCARF){
          firstLayer = scarfLayer;
        }
        break;

        default:
        firstLayer = null;
        break;
      }
      
      return firstLayer;
    }

    /// <summary>
    /// Matches by reference against the front layer fields. Any layer without a back counterpart
    /// gives null.
    /// </summary>
    private GameObject GetBackLayer(GameObject firstLayer){
     
      GameObject backLayer = null;

      if (firstLayer == headLayer){
        backLayer = headLayerBack;
      }
      
      if (firstLayer == earLayer){
        backLayer = earLayerBack;
      }

      if (firstLayer == hairLayer){
        backLayer = hairLayerBack;
      }

      if (firstLayer == outerLayer){
        backLayer = outerLayerBack;
      }

      return backLayer;
    }

    private void RemoveBackLayer(GameObject firstLayer){
      if (GetBackLayer(firstLayer) != null){
        GetBackLayer(firstLayer).GetSpriteRenderer().sprite = null;
      }

    }
    /// <summary>
    /// Expects a type that has a layer. The default NONE suits every non-accessory type.
    /// </summary>
    private void RemoveItem(ItemType type, AccessoriesType accType = AccessoriesType.NONE){
      GameObject firstLayer = GetItemLayer(type,accType);
      firstLayer.GetSpriteRenderer().sprite = null;

      RemoveBackLayer(firstLayer);
    }


    /// <summary>
    /// Restores Hair_1 on both hair layers, placing the back image at the item's position as well.
    /// It then keeps Hair_1 in WardrobeKeeper so the saved outfit still includes hair.
    /// </summary>
    private void SetDefaultHairSprite(){
      Item item = ItemManager.GetItem(ItemType.HAIR, "Hair_1");
      Sprite sprite      = Resources.Load<Sprite>("Model/"+item.id); //model
      Sprite backSprite  = Resources.Load<Sprite>("Model/Hair_1_Back"); //model
      hairLayer.GetSpriteRenderer().sprite     = sprite;
      hairLayerBack.GetSpriteRenderer().sprite = backSprite;
      hairLayer.transform.localPosition  = item.position;
      hairLayerBack.transform.localPosition  = item.position;

      WardrobeKeeper.Keep(item);

    }

    /// <summary>
    /// Clears every layer except hair and its back layer, which stay as shown, and then resets
    /// WardrobeKeeper.
    /// </summary>
    public void Reset(){
      dressLayer.GetSpriteRenderer().sprite    = null;
      topLayer.GetSpriteRenderer().sprite      = null;
      bottomLayer.GetSpriteRenderer().sprite   = null;
      outerLayer.GetSpriteRenderer().sprite    = null;
      socksLayer.GetSpriteRenderer().sprite    = null;
      shoesLayer.GetSpriteRenderer().sprite    = null;
      headLayer.GetSpriteRenderer().sprite     = null;
      handLayer.GetSpriteRenderer().sprite     = null;
      earLayer.GetSpriteRenderer().sprite      = null;
      necklaceLayer.GetSpriteRenderer().sprite = null;
      bagLayer.GetSpriteRenderer().sprite      = null;
      eyeLayer.GetSpriteRenderer().sprite      = null;
      scarfLayer.GetSpriteRenderer().sprite    = null;

      headLayerBack.GetSpriteRenderer().sprite    = null;
      earLayerBack.GetSpriteRenderer().sprite     = null;
      outerLayerBack.GetSpriteRenderer().sprite   = null;

      WardrobeKeeper.Reset();
    }
}
