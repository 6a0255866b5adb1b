/// <summary>
/// The model layer an accessory sits on; NONE for every item that is not an accessory.
/// </summary>
public enum AccessoriesType {
    NONE,
    HEAD,
    HAND,
    EAR,
    NECKLACE,
    BAG,
    EYE,
    SCARF
}
