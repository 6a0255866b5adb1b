/*
 * Holds a fixed catalog of dress-up items in eight static arrays, one for each ItemType, and
 * answers lookups against it. GetItemList maps an ItemType to its array, and both GetItem and
 * GetOwnedItems go through it: GetItem scans that array for a matching id, and GetOwnedItems keeps
 * only the items whose Book is flagged in Reg.unlockedStory. GetItemScore reads an item's
 * comma-separated score string and parses the entry at the given story index. For example, "3,
 * 5,7" with index 1 becomes "3,5,7", splits into three parts and returns 5, while an index past
 * the last part or a non-numeric part throws. All state is static and is set by field
 * initializers, and these private arrays are never reassigned here, so no instance or setup call
 * is needed before any method is used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour, but every member here is static, so callers use the class name and
/// these methods read no component instance or scene state.
/// </summary>
public class ItemManager : MonoBehaviour
{
    /// <summary>
    /// 아이템 리스트에서 아이템을 조회
    /// </summary>
    public static Item GetItem( ItemType type, string id )
    {
        // Gets the array for the given type. Inside GetItemList, an ItemType with no case of its
        // own falls back to the hair list, so the search then runs over hair items and can only
        // match hair ids.
        Item[] items = GetItemList( type );

        // A linear scan in catalog order, so the work grows with the list length: for example, up
        // to 41 comparisons for the accessories list and 8 for hair.
        for( int i=0; i<items.Length; i++ )
        {
            // The first entry with an equal id wins, so if two entries in one list shared an id,
            // the later one could never be returned here. Only the list for the given type is
            // searched, so an id from another list finds nothing: "Dress_3" passed with
            // ItemType.TOP returns null, because every top id starts with "Top_".
            if( items[i].id == id )
            {
                // Item must be a reference type, since the method can also return null. The caller
                // therefore receives the same instance that is stored in the static catalog, and
                // any change to its fields is seen by every later lookup.
                return items[i];
            }
        }

        // Reached when no entry in the chosen list matches. Callers get null rather than an
        // exception, so they must check the result before using it.
        return null;
    }

    /// <summary>
    /// 아이템 타입별 리스트 얻기
    /// </summary>
    public static Item[] GetItemList( ItemType type )
    {
        // Every branch of the switch below, including default, assigns items again, so the
        // returned array is always the one the switch picks.
        Item[] items = hairList;

        // Maps each of the eight ItemType values to its private array. The returned reference is
        // the catalog array itself, not a copy, so writing into it from outside changes what
        // GetItem and GetOwnedItems see afterwards.
        switch( type )
        {
        case ItemType.HAIR:
            items = hairList;
            break;
        case ItemType.DRESS:
            items = dressList;
            break;
        case ItemType.TOP:
            items = topList;
            break;
        case ItemType.BOTTOM:
            items = bottomList;
            break;
        case ItemType.OUTER:
            items = outerList;
            break;
        case ItemType.SOCKS:
            items = socksList;
            break;
        case ItemType.SHOES:
            items = shoesList;
            break;
        // ACCESSORIES maps to accList, the only list whose entries use AccessoriesType values
        // other than NONE.
        case ItemType.ACCESSORIES:
            items = accList;
            break;
        // Any other ItemType value, such as one cast from an out-of-range integer, yields the hair
        // list instead of null or an exception. Every static array is set by its initializer, so
        // this method never returns null.
        default:
            items = hairList;
            break;
        }

        return items;
    }

    /// <summary>
    /// 소유중인 아이템 리스트 얻기
    /// </summary>
    public static Item[] GetOwnedItems( ItemType type )
    {
        // A new list is built on each call, so the returned array is new each time, and a caller
        // can reorder or overwrite it without touching the catalog. Its elements are still the
        // shared Item instances from the static arrays.
        List<Item> list = new List<Item>();

        // Goes through GetItemList, so an unknown ItemType filters the hair list, just as GetItem
        // searches it.
        Item[] temp = ItemManager.GetItemList( type );
        // The outer loop sets the result order. For example, with ItemType.DRESS and only the
        // flags for Book.ALICE and Book.THUMBELINA set (both values inside the scanned range), the
        // result is Dress_1 to Dress_6, then Dress_11, which sits among the CINDERELLA dresses in
        // the catalog, then Dress_32 to Dress_37.
        for( int i = 0 ; i < temp.Length ; i++ )
        {
            // The loop runs over the Book values from GENERAL to EXTRA_MINIGAMES. A Book value
            // outside them is never matched here.
            for( int j = (int)Book.GENERAL ; j <= (int)Book.EXTRA_MINIGAMES ; j++ )
            {
                // The && stops before Reg.unlockedStory is indexed unless the item's book equals
                // (Book)j. So the flags are read only at those indices that match some item's
                // book, and Reg.unlockedStory must hold those indices. An item can match at most
                // one j, so it is added at most once and the catalog order is kept. An item whose
                // Book value lies outside GENERAL to EXTRA_MINIGAMES is never returned, whatever
                // the flags say.
                // Every hair item is Book.GENERAL, whose flag Reg.unlockedStory[0] is open from the
                // start, so hair is always owned.
                if( temp[i].book == (Book)j && Reg.unlockedStory[j] )
                {
                    // Filtering is by Book alone and the item's Chapter is never read, so every
                    // chapter of an unlocked book is returned together. No item outside the hair
                    // list uses Book.GENERAL, so with only that book unlocked, every other type
                    // returns an empty array.
                    list.Add( temp[i] );
                }
            }
        }

        // When no item of the type has an unlocked book, the result is an empty array, not null,
        // so callers can loop over it directly.
        return list.ToArray();
    }

    /// <summary>
    /// 스토리 번호에 해당하는 점수만 추출
    /// </summary>
    public static int GetItemScore( Item item, int storyNumber )
    {
        // 공백 제거
        string score = item.score.Replace( " ", string.Empty );

        // 분리
        string[] temp = score.Split( new char[] { ',' } );

        // 파싱
        int scoreInt = int.Parse( temp[storyNumber] );
        
        // 리턴
        return scoreInt;
    }

    // 아이템 등록
    private static Item[] hairList = new Item[]
    {
        new Item("Hair_1",      Chapter.GENERAL,                ItemType.HAIR,          Book.GENERAL,           new Vector2(0.285f, 4.665f),    AccessoriesType.NONE,   true, 0.285f, 4.665f),
        new Item("Hair_2",      Chapter.GENERAL,                ItemType.HAIR,          Book.GENERAL,           new Vector2(0.22f, 3.77f),      AccessoriesType.NONE,   false),
        new Item("Hair_3",      Chapter.GENERAL,                ItemType.HAIR,          Book.GENERAL,           new Vector2(0.21f, 3.9f),       AccessoriesType.NONE,   false),
        new Item("Hair_4",      Chapter.GENERAL,                ItemType.HAIR,          Book.GENERAL,           new Vector2(0.36f, 3.58f),      AccessoriesType.NONE,   false),
        new Item("Hair_5",      Chapter.GENERAL,                ItemType.HAIR,          Book.GENERAL,           new Vector2(0.342f, 4.574f),    AccessoriesType.NONE,   false),
        new Item("Hair_6",      Chapter.GENERAL,                ItemType.HAIR,          Book.GENERAL,           new Vector2(0.261f, 3.863f),    AccessoriesType.NONE,   false),
        new Item("Hair_7",      Chapter.GENERAL,                ItemType.HAIR,          Book.GENERAL,           new Vector2(0.301f, 3.823f),    AccessoriesType.NONE,   false),
        new Item("Hair_8",      Chapter.GENERAL,                ItemType.HAIR,          Book.GENERAL,           new Vector2(0.325f, 4.203f),    AccessoriesType.NONE,   true, 0.325f, 4.203f),
    };

    /// <summary>
    /// Thirty-seven dresses spread over six books: ALICE, CINDERELLA, THUMBELINA, JASMINE, REDHOOD
    /// and SNOWWHITE. Every entry passes false and uses the seven-argument form, unlike the hair
    /// entries Hair_1 and Hair_8, which pass true plus two floats equal to their own Vector2. The
    /// entries are not grouped strictly by book, and this order is the order GetOwnedItems returns.
    /// </summary>
    private static Item[] dressList = new Item[]
    {
        new Item("Dress_1",     Chapter.ALICE_EVERYDAY,         ItemType.DRESS,         Book.ALICE,             new Vector2(0.35f, 1.18f),      AccessoriesType.NONE,   false),
        new Item("Dress_2",     Chapter.ALICE_PARTY,            ItemType.DRESS,         Book.ALICE,             new Vector2(0.18f, 1.37f),      AccessoriesType.NONE,   false),
        new Item("Dress_3",     Chapter.ALICE_PARTY,            ItemType.DRESS,         Book.ALICE,             new Vector2(0.31f, 1.1f),       AccessoriesType.NONE,   false),
        new Item("Dress_4",     Chapter.ALICE_TEA_PARTY,        ItemType.DRESS,         Book.ALICE,             new Vector2(0.26f, 1.22f),      AccessoriesType.NONE,   false),
        new Item("Dress_5",     Chapter.ALICE_TEA_PARTY,        ItemType.DRESS,         Book.ALICE,             new Vector2(0.26f, 1.11f),      AccessoriesType.NONE,   false),
        new Item("Dress_6",     Chapter.ALICE_TEA_PARTY,        ItemType.DRESS,         Book.ALICE,             new Vector2(0.43f, 1.35f),      AccessoriesType.NONE,   false),
        new Item("Dress_7",     Chapter.CINDERELLA_BALL,        ItemType.DRESS,         Book.CINDERELLA,        new Vector2(0.32f, -0.44f),     AccessoriesType.NONE,   false),
        new Item("Dress_8",     Chapter.CINDERELLA_BALL,        ItemType.DRESS,         Book.CINDERELLA,        new Vector2(0.43f, -0.9f),      AccessoriesType.NONE,   false),
        new Item("Dress_9",     Chapter.CINDERELLA_WEDDING,     ItemType.DRESS,         Book.CINDERELLA,        new Vector2(0.39f, -0.96f),     AccessoriesType.NONE,   false),
        new Item("Dress_10",    Chapter.CINDERELLA_WORKING,     ItemType.DRESS,         Book.CINDERELLA,        new Vector2(0.28f, 0.83f),      AccessoriesType.NONE,   false),
        new Item("Dress_11",    Chapter.THUMBELINA_WEDDING,     ItemType.DRESS,         Book.THUMBELINA,        new Vector2(0.7f, -0.84f),      AccessoriesType.NONE,   false),
        new Item("Dress_12",    Chapter.CINDERELLA_WORKING,     ItemType.DRESS,         Book.CINDERELLA,        new Vector2(0.55f, 0.8f),       AccessoriesType.NONE,   false),
        new Item("Dress_13",    Chapter.CINDERELLA_WORKING,     ItemType.DRESS,         Book.CINDERELLA,        new Vector2(0.26f, 0.99f),      AccessoriesType.NONE,   false),
        new Item("Dress_14",    Chapter.JASMINE_PARTY,          ItemType.DRESS,         Book.JASMINE,           new Vector2(0.44f, -0.9f),      AccessoriesType.NONE,   false),
        new Item("Dress_15",    Chapter.JASMINE_WEDDING,        ItemType.DRESS,         Book.JASMINE,           new Vector2(1.07f, -1.32f),     AccessoriesType.NONE,   false),
        new Item("Dress_16",    Chapter.REDHOOD_EVERYDAY,       ItemType.DRESS,         Book.REDHOOD,           new Vector2(0.29f, 0.94f),      AccessoriesType.NONE,   false),
        new Item("Dress_17",    Chapter.REDHOOD_EVERYDAY,       ItemType.DRESS,         Book.REDHOOD,           new Vector2(0.36f, 0.87f),      AccessoriesType.NONE,   false),
        new Item("Dress_18",    Chapter.REDHOOD_GRANDMA,        ItemType.DRESS,         Book.REDHOOD,           new Vector2(0.28f, 1.29f),      AccessoriesType.NONE,   false),
        new Item("Dress_19",    Chapter.REDHOOD_GRANDMA,        ItemType.DRESS,         Book.REDHOOD,           new Vector2(0.21f, 1.03f),      AccessoriesType.NONE,   false),
        new Item("Dress_20",    Chapter.REDHOOD_PARTY,          ItemType.DRESS,         Book.REDHOOD,           new Vector2(0.26f, 1.24f),      AccessoriesType.NONE,   false),
        new Item("Dress_21",    Chapter.REDHOOD_PARTY,          ItemType.DRESS,         Book.REDHOOD,           new Vector2(0.3f, 1.1f),        AccessoriesType.NONE,   false),
        new Item("Dress_22",    Chapter.SNOWWHITE_EVERYDAY,     ItemType.DRESS,         Book.SNOWWHITE,         new Vector2(0.27f, 1.03f),      AccessoriesType.NONE,   false),
        new Item("Dress_23",    Chapter.SNOWWHITE_EVERYDAY,     ItemType.DRESS,         Book.SNOWWHITE,         new Vector2(0.35f, -0.43f),     AccessoriesType.NONE,   false),
        new Item("Dress_24",    Chapter.SNOWWHITE_EVERYDAY,     ItemType.DRESS,         Book.SNOWWHITE,         new Vector2(0.44f, -0.47f),     AccessoriesType.NONE,   false),
        new Item("Dress_25",    Chapter.SNOWWHITE_EVERYDAY,     ItemType.DRESS,         Book.SNOWWHITE,         new Vector2(0.45f, 0.7f),       AccessoriesType.NONE,   false),
        new Item("Dress_26",    Chapter.SNOWWHITE_WEDDING,      ItemType.DRESS,         Book.SNOWWHITE,         new Vector2(0.34f, -0.02f),     AccessoriesType.NONE,   false),
        new Item("Dress_27",    Chapter.SNOWWHITE_WEDDING,      ItemType.DRESS,         Book.SNOWWHITE,         new Vector2(0.42f, -0.38f),     AccessoriesType.NONE,   false),
        new Item("Dress_28",    Chapter.SNOWWHITE_WEDDING,      ItemType.DRESS,         Book.SNOWWHITE,         new Vector2(0.61f, -0.81f),     AccessoriesType.NONE,   false),
        new Item("Dress_29",    Chapter.SNOWWHITE_WORKING,      ItemType.DRESS,         Book.SNOWWHITE,         new Vector2(0.48f, 1.01f),      AccessoriesType.NONE,   false),
        new Item("Dress_30",    Chapter.SNOWWHITE_WORKING,      ItemType.DRESS,         Book.SNOWWHITE,         new Vector2(0.41f, 1.2f),       AccessoriesType.NONE,   false),
        new Item("Dress_31",    Chapter.SNOWWHITE_WORKING,      ItemType.DRESS,         Book.SNOWWHITE,         new Vector2(0.43f, 0.68f),      AccessoriesType.NONE,   false),
        new Item("Dress_32",    Chapter.THUMBELINA_ADVENTURE,   ItemType.DRESS,         Book.THUMBELINA,        new Vector2(0.58f, 0.42f),      AccessoriesType.NONE,   false),
        new Item("Dress_33",    Chapter.THUMBELINA_ADVENTURE,   ItemType.DRESS,         Book.THUMBELINA,        new Vector2(0.47f, 0.96f),      AccessoriesType.NONE,   false),
        new Item("Dress_34",    Chapter.THUMBELINA_EVERYDAY,    ItemType.DRESS,         Book.THUMBELINA,        new Vector2(0.3f, 1.16f),       AccessoriesType.NONE,   false),
        new Item("Dress_35",    Chapter.THUMBELINA_EVERYDAY,    ItemType.DRESS,         Book.THUMBELINA,        new Vector2(0.34f, 0.82f),      AccessoriesType.NONE,   false),
        new Item("Dress_36",    Chapter.THUMBELINA_FAIRY,       ItemType.DRESS,         Book.THUMBELINA,        new Vector2(0.3f, 1f),          AccessoriesType.NONE,   false),
        new Item("Dress_37",    Chapter.THUMBELINA_WEDDING,     ItemType.DRESS,         Book.THUMBELINA,        new Vector2(0.49f, -0.92f),     AccessoriesType.NONE,   false),
    };

    /// <summary>
    /// Eight tops: four from JASMINE and one each from ALICE, REDHOOD, THUMBELINA and CINDERELLA.
    /// No top belongs to SNOWWHITE, so unlocking only that book leaves GetOwnedItems(ItemType.TOP)
    /// empty.
    /// </summary>
    private static Item[] topList = new Item[]
    {
        new Item("Top_1",       Chapter.ALICE_EVERYDAY,         ItemType.TOP,           Book.ALICE,             new Vector2(0.3f, 2.1f),        AccessoriesType.NONE,   false),
        new Item("Top_2",       Chapter.JASMINE_EVERYDAY,       ItemType.TOP,           Book.JASMINE,           new Vector2(0.09f, 2.17f),      AccessoriesType.NONE,   false),
        new Item("Top_3",       Chapter.JASMINE_EVERYDAY,       ItemType.TOP,           Book.JASMINE,           new Vector2(0.29f, 2.41f),      AccessoriesType.NONE,   false),
        new Item("Top_4",       Chapter.JASMINE_EVERYDAY,       ItemType.TOP,           Book.JASMINE,           new Vector2(0.08f, 2.17f),      AccessoriesType.NONE,   false),
        new Item("Top_5",       Chapter.JASMINE_PARTY,          ItemType.TOP,           Book.JASMINE,           new Vector2(0.32f, 2.47f),      AccessoriesType.NONE,   false),
        new Item("Top_6",       Chapter.REDHOOD_PLAYING,        ItemType.TOP,           Book.REDHOOD,           new Vector2(0.2f, 1.42f),       AccessoriesType.NONE,   false),
        new Item("Top_7",       Chapter.THUMBELINA_FAIRY,       ItemType.TOP,           Book.THUMBELINA,        new Vector2(0.33f, 2.682f),     AccessoriesType.NONE,   false),
        new Item("Top_8",       Chapter.CINDERELLA_WORKING,     ItemType.TOP,           Book.CINDERELLA,        new Vector2(0.387f, 1.996f),    AccessoriesType.NONE,   false),
    };

    /// <summary>
    /// Eight bottoms with the same book spread as the tops: four from JASMINE and one each from
    /// ALICE, CINDERELLA, REDHOOD and THUMBELINA. There is no SNOWWHITE bottom, and every entry
    /// passes false.
    /// </summary>
    private static Item[] bottomList = new Item[]
    {
        new Item("Bottom_1",    Chapter.ALICE_EVERYDAY,         ItemType.BOTTOM,        Book.ALICE,             new Vector2(0.331f, 0.299f),    AccessoriesType.NONE,   false),
        new Item("Bottom_2",    Chapter.CINDERELLA_WORKING,     ItemType.BOTTOM,        Book.CINDERELLA,        new Vector2(0.522f, 0.042f),    AccessoriesType.NONE,   false),
        new Item("Bottom_3",    Chapter.JASMINE_EVERYDAY,       ItemType.BOTTOM,        Book.JASMINE,           new Vector2(0.284f, -1.53f),    AccessoriesType.NONE,   false),
        new Item("Bottom_4",    Chapter.JASMINE_EVERYDAY,       ItemType.BOTTOM,        Book.JASMINE,           new Vector2(0.31f, -1.33f),     AccessoriesType.NONE,   false),
        new Item("Bottom_5",    Chapter.JASMINE_EVERYDAY,       ItemType.BOTTOM,        Book.JASMINE,           new Vector2(0.59f, -1.78f),     AccessoriesType.NONE,   false),
        new Item("Bottom_6",    Chapter.JASMINE_PARTY,          ItemType.BOTTOM,        Book.JASMINE,           new Vector2(0.58f, -2.09f),     AccessoriesType.NONE,   false),
        new Item("Bottom_7",    Chapter.REDHOOD_PLAYING,        ItemType.BOTTOM,        Book.REDHOOD,           new Vector2(0.38f, 0.35f),      AccessoriesType.NONE,   false),
        new Item("Bottom_8",    Chapter.THUMBELINA_FAIRY,       ItemType.BOTTOM,        Book.THUMBELINA,        new Vector2(0.5f, 0.18f),       AccessoriesType.NONE,   false),

    };

    /// <summary>
    /// Seven outer items. Outer_6 and Outer_7 are the only ones passing true. Unlike the hair
    /// entries, their two extra floats differ from their Vector2: Outer_6 has the Vector2 (0.12,
    /// 3.62) but passes 1.46 and 1.38.
    /// </summary>
    private static Item[] outerList = new Item[]
    {
        new Item("Outer_1",     Chapter.ALICE_EVERYDAY,         ItemType.OUTER,         Book.ALICE,             new Vector2(-0.01f, 1.68f),     AccessoriesType.NONE,   false),
        new Item("Outer_2",     Chapter.ALICE_TEA_PARTY,        ItemType.OUTER,         Book.ALICE,             new Vector2(0.25f, 2.48f),      AccessoriesType.NONE,   false),
        new Item("Outer_3",     Chapter.REDHOOD_EVERYDAY,       ItemType.OUTER,         Book.REDHOOD,           new Vector2(0.14f, 2.06f),      AccessoriesType.NONE,   false),
        new Item("Outer_4",     Chapter.THUMBELINA_ADVENTURE,   ItemType.OUTER,         Book.THUMBELINA,        new Vector2(0.57f, 0.58f),      AccessoriesType.NONE,   false),
        new Item("Outer_5",     Chapter.CINDERELLA_WORKING,     ItemType.OUTER,         Book.CINDERELLA,        new Vector2(0.48f, 0.78f),      AccessoriesType.NONE,   false),
        new Item("Outer_6",     Chapter.REDHOOD_GRANDMA,        ItemType.OUTER,         Book.REDHOOD,           new Vector2(0.12f, 3.62f),      AccessoriesType.NONE,   true, 1.46f, 1.38f),
        new Item("Outer_7",     Chapter.CINDERELLA_WORKING,     ItemType.OUTER,         Book.CINDERELLA,        new Vector2(0.195f, 3.385f),    AccessoriesType.NONE,   true, 0.31f, 4.49f),
    };

    /// <summary>
    /// Six socks, three from ALICE and three from REDHOOD. So GetOwnedItems(ItemType.SOCKS) is
    /// empty unless the flag for one of those two books is set.
    /// </summary>
    private static Item[] socksList = new Item[]
    {
        new Item("Socks_1",     Chapter.ALICE_EVERYDAY,         ItemType.SOCKS,         Book.ALICE,             new Vector2(0.158f, -4.52f),    AccessoriesType.NONE,   false),
        new Item("Socks_2",     Chapter.ALICE_PARTY,            ItemType.SOCKS,         Book.ALICE,             new Vector2(0.148f, -3.56f),    AccessoriesType.NONE,   false),
        new Item("Socks_3",     Chapter.ALICE_TEA_PARTY,        ItemType.SOCKS,         Book.ALICE,             new Vector2(0.16f, -2.87f),     AccessoriesType.NONE,   false),
        new Item("Socks_4",     Chapter.REDHOOD_EVERYDAY,       ItemType.SOCKS,         Book.REDHOOD,           new Vector2(0.37f, -3.53f),     AccessoriesType.NONE,   false),
        new Item("Socks_5",     Chapter.REDHOOD_PARTY,          ItemType.SOCKS,         Book.REDHOOD,           new Vector2(0.15f, -3.88f),     AccessoriesType.NONE,   false),
        new Item("Socks_6",     Chapter.REDHOOD_PLAYING,        ItemType.SOCKS,         Book.REDHOOD,           new Vector2(0.16f, -3.94f),     AccessoriesType.NONE,   false),
    };

    /// <summary>
    /// Thirteen shoes: three each from ALICE and REDHOOD, two each from CINDERELLA, JASMINE and
    /// SNOWWHITE, and one from THUMBELINA. Every entry passes false.
    /// </summary>
    private static Item[] shoesList = new Item[]
    {
        new Item("Shoes_1",     Chapter.ALICE_EVERYDAY,         ItemType.SHOES,         Book.ALICE,             new Vector2(0.18f, -4.75f),     AccessoriesType.NONE,   false),
        new Item("Shoes_2",     Chapter.ALICE_PARTY,            ItemType.SHOES,         Book.ALICE,             new Vector2(0.16f, -4.64f),     AccessoriesType.NONE,   false),
        new Item("Shoes_3",     Chapter.ALICE_TEA_PARTY,        ItemType.SHOES,         Book.ALICE,             new Vector2(0.18f, -4.59f),     AccessoriesType.NONE,   false),
        new Item("Shoes_4",     Chapter.CINDERELLA_WEDDING,     ItemType.SHOES,         Book.CINDERELLA,        new Vector2(0.19f, -4.65f),     AccessoriesType.NONE,   false),
        new Item("Shoes_5",     Chapter.CINDERELLA_WORKING,     ItemType.SHOES,         Book.CINDERELLA,        new Vector2(0.17f, -4.65f),     AccessoriesType.NONE,   false),
        new Item("Shoes_6",     Chapter.JASMINE_EVERYDAY,       ItemType.SHOES,         Book.JASMINE,           new Vector2(0.1f, -4.65f),      AccessoriesType.NONE,   false),
        new Item("Shoes_7",     Chapter.JASMINE_WEDDING,        ItemType.SHOES,         Book.JASMINE,           new Vector2(0.16f, -4.72f),     AccessoriesType.NONE,   false),
        new Item("Shoes_8",     Chapter.REDHOOD_EVERYDAY,       ItemType.SHOES,         Book.REDHOOD,           new Vector2(0.19f, -4.74f),     AccessoriesType.NONE,   false),
        new Item("Shoes_9",     Chapter.REDHOOD_GRANDMA,        ItemType.SHOES,         Book.REDHOOD,           new Vector2(0.15f, -4.421f),    AccessoriesType.NONE,   false),
        new Item("Shoes_10",    Chapter.REDHOOD_PLAYING,        ItemType.SHOES,         Book.REDHOOD,           new Vector2(0.15f, -4.531f),    AccessoriesType.NONE,   false),
        new Item("Shoes_11",    Chapter.SNOWWHITE_EVERYDAY,     ItemType.SHOES,         Book.SNOWWHITE,         new Vector2(0.2f, -4.571f),     AccessoriesType.NONE,   false),
        new Item("Shoes_12",    Chapter.SNOWWHITE_WORKING,      ItemType.SHOES,         Book.SNOWWHITE,         new Vector2(0.2f, -4.611f),     AccessoriesType.NONE,   false),
        new Item("Shoes_13",    Chapter.THUMBELINA_WEDDING,     ItemType.SHOES,         Book.THUMBELINA,        new Vector2(0.24f, -4.621f),    AccessoriesType.NONE,   false),
    };

    /// <summary>
    /// Forty-one accessories, the largest list. The AccessoriesType here is HEAD, HAND, EAR,
    /// NECKLACE, SCARF, EYE or BAG, while every other list uses NONE. All seven EAR entries pass
    /// true with two extra floats, as do five HEAD entries (Acc_18, Acc_20, Acc_22, Acc_29 and
    /// Acc_40). SCARF appears only on Acc_17 and EYE only on Acc_19.
    /// </summary>
    private static Item[] accList = new Item[]
    {
        new Item("Acc_1",       Chapter.ALICE_EVERYDAY,         ItemType.ACCESSORIES,   Book.ALICE,             new Vector2(0.23f, 5.29f),      AccessoriesType.HEAD,   false),
        new Item("Acc_2",       Chapter.ALICE_PARTY,            ItemType.ACCESSORIES,   Book.ALICE,             new Vector2(0.55f, 5.31f),      AccessoriesType.HEAD,   false),
        new Item("Acc_3",       Chapter.ALICE_PARTY,            ItemType.ACCESSORIES,   Book.ALICE,             new Vector2(0.57f, 5.25f),      AccessoriesType.HEAD,   false),
        new Item("Acc_4",       Chapter.ALICE_TEA_PARTY,        ItemType.ACCESSORIES,   Book.ALICE,             new Vector2(0.27f, 5.22f),      AccessoriesType.HEAD,   false),
        new Item("Acc_5",       Chapter.CINDERELLA_BALL,        ItemType.ACCESSORIES,   Book.CINDERELLA,        new Vector2(0.24f, 5.5f),       AccessoriesType.HEAD,   false),
        new Item("Acc_6",       Chapter.CINDERELLA_BALL,        ItemType.ACCESSORIES,   Book.CINDERELLA,        new Vector2(0.02f, 1.91f),      AccessoriesType.HAND,   false),
        new Item("Acc_7",       Chapter.CINDERELLA_BALL,        ItemType.ACCESSORIES,   Book.CINDERELLA,        new Vector2(-0.259f, 3.939f),   AccessoriesType.EAR,    true,  0.74f, 4.03f),
        new Item("Acc_8",       Chapter.CINDERELLA_BALL,        ItemType.ACCESSORIES,   Book.CINDERELLA,        new Vector2(-0.244f, 3.939f),   AccessoriesType.EAR,    true,  0.725f, 3.975f),
        new Item("Acc_9",       Chapter.CINDERELLA_WORKING,     ItemType.ACCESSORIES,   Book.CINDERELLA,        new Vector2(0.3f, 4.72f),       AccessoriesType.HEAD,   false),
        new Item("Acc_10",      Chapter.CINDERELLA_WORKING,     ItemType.ACCESSORIES,   Book.CINDERELLA,        new Vector2(0.55f, 4.57f),      AccessoriesType.HEAD,   false),
        new Item("Acc_11",      Chapter.CINDERELLA_WORKING,     ItemType.ACCESSORIES,   Book.CINDERELLA,        new Vector2(2.09f, 3.19f),      AccessoriesType.HAND,   false),
        new Item("Acc_12",      Chapter.JASMINE_PARTY,          ItemType.ACCESSORIES,   Book.JASMINE,           new Vector2(-0.121f, 3.777f),   AccessoriesType.EAR,    true,  0.704f,  3.911f),
        new Item("Acc_13",      Chapter.JASMINE_EVERYDAY,       ItemType.ACCESSORIES,   Book.JASMINE,           new Vector2(-0.176f, 3.833f),   AccessoriesType.EAR,    true,  0.793f, 3.952f),
        new Item("Acc_14",      Chapter.JASMINE_EVERYDAY,       ItemType.ACCESSORIES,   Book.JASMINE,           new Vector2(0.717f, 2.884f),    AccessoriesType.NECKLACE, false),
        new Item("Acc_15",      Chapter.JASMINE_PARTY,          ItemType.ACCESSORIES,   Book.JASMINE,           new Vector2(0.15f, 5.17f),      AccessoriesType.HEAD,   false),
        new Item("Acc_16",      Chapter.JASMINE_PARTY,          ItemType.ACCESSORIES,   Book.JASMINE,           new Vector2(0.349f, 4.239f),    AccessoriesType.HEAD,   false),
        new Item("Acc_17",      Chapter.JASMINE_PARTY,          ItemType.ACCESSORIES,   Book.JASMINE,           new Vector2(0.418f, 4.163f),    AccessoriesType.SCARF,  false),
        new Item("Acc_18",      Chapter.JASMINE_WEDDING,        ItemType.ACCESSORIES,   Book.JASMINE,           new Vector2(0.53f, 3.72f),      AccessoriesType.HEAD,   true,  0.54f, 3.18f),
        new Item("Acc_19",      Chapter.JASMINE_WEDDING,        ItemType.ACCESSORIES,   Book.JASMINE,           new Vector2(0.27f, 5.01f),      AccessoriesType.EYE,    false),
        new Item("Acc_20",      Chapter.REDHOOD_GRANDMA,        ItemType.ACCESSORIES,   Book.REDHOOD,           new Vector2(0.46f, 4.09f),      AccessoriesType.HEAD,   true,  0.46f, 3.8f),
        new Item("Acc_21",      Chapter.REDHOOD_GRANDMA,        ItemType.ACCESSORIES,   Book.REDHOOD,           new Vector2(1.46f, 1.418f),     AccessoriesType.BAG,    false),
        new Item("Acc_22",      Chapter.CINDERELLA_WEDDING,     ItemType.ACCESSORIES,   Book.CINDERELLA,        new Vector2(0.49f, 3.012f),     AccessoriesType.HEAD,   true,  0.51f, 2.871f),
        new Item("Acc_23",      Chapter.REDHOOD_PARTY,          ItemType.ACCESSORIES,   Book.REDHOOD,           new Vector2(0.84f, 5.01f),      AccessoriesType.HEAD,   false),
        new Item("Acc_24",      Chapter.REDHOOD_PLAYING,        ItemType.ACCESSORIES,   Book.REDHOOD,           new Vector2(0.74f, 4.78f),      AccessoriesType.HEAD,   false),
        new Item("Acc_25",      Chapter.SNOWWHITE_EVERYDAY,     ItemType.ACCESSORIES,   Book.SNOWWHITE,         new Vector2(1.56f, 0.78f),      AccessoriesType.BAG,    false),
        new Item("Acc_26",      Chapter.SNOWWHITE_EVERYDAY,     ItemType.ACCESSORIES,   Book.SNOWWHITE,         new Vector2(0.01f, 1.92f),      AccessoriesType.HAND,   false),
        new Item("Acc_27",      Chapter.SNOWWHITE_EVERYDAY,     ItemType.ACCESSORIES,   Book.SNOWWHITE,         new Vector2(0.26f, 3.24f),      AccessoriesType.NECKLACE, false),
        new Item("Acc_28",      Chapter.SNOWWHITE_EVERYDAY,     ItemType.ACCESSORIES,   Book.SNOWWHITE,         new Vector2(0.12f, 5.05f),      AccessoriesType.HEAD,   false),
        new Item("Acc_29",      Chapter.SNOWWHITE_WEDDING,      ItemType.ACCESSORIES,   Book.SNOWWHITE,         new Vector2(0.333f, 3.766f),    AccessoriesType.HEAD,   true,  0.35f, 3.051f),
        new Item("Acc_30",      Chapter.SNOWWHITE_WEDDING,      ItemType.ACCESSORIES,   Book.SNOWWHITE,         new Vector2(-0.305f, 4.069f),   AccessoriesType.EAR,    true,  0.744f, 4.103f),
        new Item("Acc_31",      Chapter.SNOWWHITE_WORKING,      ItemType.ACCESSORIES,   Book.SNOWWHITE,         new Vector2(0.29f, 3.24f),      AccessoriesType.NECKLACE, false),
        new Item("Acc_32",      Chapter.SNOWWHITE_WORKING,      ItemType.ACCESSORIES,   Book.SNOWWHITE,         new Vector2(-0.305f, 4.047f),   AccessoriesType.EAR,    true,  0.744f, 4.103f),
        new Item("Acc_33",      Chapter.THUMBELINA_ADVENTURE,   ItemType.ACCESSORIES,   Book.THUMBELINA,        new Vector2(-0.292f, 4.007f),   AccessoriesType.EAR,    true,  0.704f, 4.076f),
        new Item("Acc_34",      Chapter.THUMBELINA_ADVENTURE,   ItemType.ACCESSORIES,   Book.THUMBELINA,        new Vector2(0.31f, 4.98f),      AccessoriesType.HEAD,   false),
        new Item("Acc_35",      Chapter.THUMBELINA_ADVENTURE,   ItemType.ACCESSORIES,   Book.THUMBELINA,        new Vector2(1.26f, 1.69f),      AccessoriesType.BAG,    false),
        new Item("Acc_36",      Chapter.THUMBELINA_FAIRY,       ItemType.ACCESSORIES,   Book.THUMBELINA,        new Vector2(0.263f, 5.162f),    AccessoriesType.HEAD,   false),
        new Item("Acc_37",      Chapter.THUMBELINA_FAIRY,       ItemType.ACCESSORIES,   Book.THUMBELINA,        new Vector2(0.317f, 5.024f),    AccessoriesType.HEAD,   false),
        new Item("Acc_38",      Chapter.THUMBELINA_FAIRY,       ItemType.ACCESSORIES,   Book.THUMBELINA,        new Vector2(0.256f, 3.192f),    AccessoriesType.NECKLACE, false),
        new Item("Acc_39",      Chapter.THUMBELINA_FAIRY,       ItemType.ACCESSORIES,   Book.THUMBELINA,        new Vector2(0.739f, 4.932f),    AccessoriesType.HEAD,   false),
        new Item("Acc_40",      Chapter.THUMBELINA_WEDDING,     ItemType.ACCESSORIES,   Book.THUMBELINA,        new Vector2(0.3f, 4.32f),       AccessoriesType.HEAD,   true,  0.29f, 3.62f),
        new Item("Acc_41",      Chapter.THUMBELINA_WEDDING,     ItemType.ACCESSORIES,   Book.THUMBELINA,        new Vector2(0.009f, 1.91f),     AccessoriesType.HAND,   false),
    };
}
