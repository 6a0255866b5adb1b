using UnityEngine;

/// <summary>
/// One catalog entry of ItemManager. position is the layer's local position on the model;
/// backImagePositon is used only when needBackImage is set. score holds comma-separated scores
/// indexed by story number.
/// </summary>
public class Item {
    public string id;
    public Chapter chapter;
    public ItemType type;
    public Book book;
    public Vector2 position;
    public AccessoriesType accesoriessLayer;
    public bool needBackImage;
    public Vector2 backImagePositon;
    public string score;

    public Item(string id, Chapter chapter, ItemType type, Book book, Vector2 position, AccessoriesType accesoriessLayer, bool needBackImage, float backX = 0, float backY = 0) {
        this.id = id;
        this.chapter = chapter;
        this.type = type;
        this.book = book;
        this.position = position;
        this.accesoriessLayer = accesoriessLayer;
        this.needBackImage = needBackImage;
        this.backImagePositon = new Vector2(backX, backY);
    }
}
