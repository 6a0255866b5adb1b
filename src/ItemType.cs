/// <summary>
/// Kinds of clothing piece an Item can be, from hair to accessories.
/// </summary>
public enum ItemType {
    HAIR,
    DRESS,
    TOP,
    BOTTOM,
    OUTER,
    SOCKS,
    SHOES,
    ACCESSORIES
}
