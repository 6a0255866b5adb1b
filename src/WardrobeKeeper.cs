/*
 * Keeps the worn outfit as a static list of items. Keep evicts clashing items before adding: an
 * accessory replaces one on the same layer, clothing replaces one of the same type, and a dress
 * and a top or bottom displace each other. ApplyToModel pushes the list onto the current model,
 * and the last two methods test for a full outfit and score it.
 */
using UnityEngine;
using System.Collections.Generic;

public class WardrobeKeeper {

    public static List<Item> wardrobe = new List<Item>();

    //save an Item
    public static void Keep(Item item)
    {
        CheckForSameType(item);
        wardrobe.Add(item);
    }

    private static void CheckForSameType(Item item)
    {
        
        // The loop walks backwards so that RemoveAt does not skip the next element.
        for (int i = wardrobe.Count - 1; i >= 0; i--) 
        {
            // An accessory only competes with items on its own layer, and the type checks below
            // are skipped for it.
            if(item.accesoriessLayer != AccessoriesType.NONE)
            {
                if(item.accesoriessLayer == wardrobe[i].accesoriessLayer)
                {
                    wardrobe.RemoveAt(i);
                }
                continue;
            }

            if(item.type == wardrobe[i].type)
            {
                wardrobe.RemoveAt(i);
                continue;
            }

            if(item.type == ItemType.DRESS && wardrobe[i].type == ItemType.TOP || item.type == ItemType.DRESS && wardrobe[i].type == ItemType.BOTTOM )
            {
                wardrobe.RemoveAt(i);
                continue;
            }

            // This is the reverse case, where a new top or bottom removes a worn dress.
            if(wardrobe[i].type == ItemType.DRESS && item.type == ItemType.TOP || wardrobe[i].type == ItemType.DRESS && item.type == ItemType.BOTTOM)
            {
                wardrobe.RemoveAt(i);
                continue;
            }
        }
    }

    public static void Remove(Item item)
    {
        for(int i = wardrobe.Count - 1; i >= 0; i--)
        {
            if(item.id == wardrobe[i].id)
            {
                wardrobe.RemoveAt(i);
            }
        }
    }

    public static void Reset(){

        wardrobe = new List<Item>();
        
    }

    public static void ApplyToModel()
    {
        List<Item> itens = new List<Item>();

        for(int i = 0; i < wardrobe.Count; i++)
        {
            itens.Add(wardrobe[i]);
        }

        for(int i = 0; i < itens.Count; i++)
        {
            Model.Current.SetItem(itens[i]);
        }

    }

    public static bool WearingCompleteClothes(){
        bool hasDress = false;
        bool hasShoes = false;
        bool hasTop = false;
        bool hasBottom = false;

        for(int i = 0; i < wardrobe.Count; i++){
            if(wardrobe[i].type == ItemType.DRESS) hasDress = true;
            if(wardrobe[i].type == ItemType.SHOES) hasShoes = true;
            if(wardrobe[i].type == ItemType.TOP) hasTop = true;
            if(wardrobe[i].type == ItemType.BOTTOM) hasBottom = true;
        }
        bool gotDress = false;

        // A complete outfit is a dress, or a top and a bottom together; shoes are counted but not
        // required.
        if(hasDress) gotDress = true;
        else if(hasTop && hasBottom) gotDress = true;

        return gotDress;
    }

    public static int CalculateScore(){
        StoryData currStory = Story.GetCurrentStory();
        
        int total = 0;

        for(int i = 0; i < wardrobe.Count; i++){
            // Example: items from the current book and chapter, from another chapter of that book,
            // and from the minigame book score 100, 50 and 100, so 250/3 gives 83 by integer
            // division.
            if(wardrobe[i].book == Book.EXTRA_MINIGAMES) total += 100;
            else if(wardrobe[i].book == currStory.book){
                total += 50;
                if(wardrobe[i].chapter == currStory.chapter) total += 50;
            }

        }

        return total/wardrobe.Count;
    }
}
