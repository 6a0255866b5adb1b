/// <summary>
/// Story backgrounds. The upper-case name is the sprite under Graphics/BG/.
/// </summary>
public enum Places {
    HOUSE,
    FOREST,
    MEADOW,
    CASTLE,
    PALACE,
    GARDEN,
    RIVER
}
