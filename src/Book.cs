/// <summary>
/// The books in pick order. The values are consecutive from GENERAL (0): Reg.unlockedStory is
/// indexed by them and the book after a book is its value + 1. GENERAL holds the shared items and
/// is not pickable; ALICE is the last story book.
/// </summary>
public enum Book {
    GENERAL = 0,
    REDHOOD = 1,
    CINDERELLA,
    JASMINE,
    SNOWWHITE,
    THUMBELINA,
    ALICE = 6,
    EXTRA_MINIGAMES
}
