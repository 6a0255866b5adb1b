/// <summary>
/// The 20 stories in Chapter order, so list[i].chapter is (Chapter)(i + 1), and each story's comic
/// pages. Reg's per-story tables are indexed by the same number.
/// </summary>
public class Story {

    /// <summary>
    /// Index into list of the story being read, dressed for or played for hints.
    /// </summary>
    public static int currentStory = 0;

    /// <summary>
    /// Entries are grouped by book, in the order a book's pages are counted: REDHOOD at indices 0
    /// to 3, CINDERELLA 4 to 6, JASMINE 7 to 9, SNOWWHITE 10 to 12, THUMBELINA 13 to 16 and ALICE
    /// 17 to 19. comicList and Reg's 20-entry tables use the same index, and GameData stores those
    /// tables under keys such as "storyPlayed_14". Inserting or reordering an entry here therefore
    /// shifts the comics and saved progress of every later story.
    /// </summary>
    public static StoryData[] list = new StoryData[] {
        new StoryData(Book.REDHOOD,     Chapter.REDHOOD_EVERYDAY,     Places.HOUSE,  "A Day in the Village"),
        new StoryData(Book.REDHOOD,     Chapter.REDHOOD_PLAYING,      Places.MEADOW, "Playing in the Meadow"),
        new StoryData(Book.REDHOOD,     Chapter.REDHOOD_GRANDMA,      Places.FOREST, "Red Hood Visits Grandma"),
        new StoryData(Book.REDHOOD,     Chapter.REDHOOD_PARTY,        Places.GARDEN, "A Party in the Garden"),

        new StoryData(Book.CINDERELLA,  Chapter.CINDERELLA_WORKING,   Places.HOUSE,  "Chores by the Fire"),
        new StoryData(Book.CINDERELLA,  Chapter.CINDERELLA_BALL,      Places.PALACE, "The Royal Ball"),
        new StoryData(Book.CINDERELLA,  Chapter.CINDERELLA_WEDDING,   Places.CASTLE, "A Castle Wedding"),

        new StoryData(Book.JASMINE,     Chapter.JASMINE_EVERYDAY,     Places.GARDEN, "A Walk in the Gardens"),
        new StoryData(Book.JASMINE,     Chapter.JASMINE_PARTY,        Places.PALACE, "Lanterns at the Palace"),
        new StoryData(Book.JASMINE,     Chapter.JASMINE_WEDDING,      Places.PALACE, "A Wedding Under the Stars"),

        new StoryData(Book.SNOWWHITE,   Chapter.SNOWWHITE_EVERYDAY,   Places.FOREST, "A Morning in the Woods"),
        new StoryData(Book.SNOWWHITE,   Chapter.SNOWWHITE_WORKING,    Places.HOUSE,  "Tidying the Little Cottage"),
        new StoryData(Book.SNOWWHITE,   Chapter.SNOWWHITE_WEDDING,    Places.CASTLE, "A Wedding in the Castle"),

        new StoryData(Book.THUMBELINA,  Chapter.THUMBELINA_EVERYDAY,  Places.GARDEN, "A Girl in a Flower"),
        new StoryData(Book.THUMBELINA,  Chapter.THUMBELINA_ADVENTURE, Places.RIVER,  "Down the River"),
        new StoryData(Book.THUMBELINA,  Chapter.THUMBELINA_FAIRY,     Places.MEADOW, "The Flower Fairies"),
        new StoryData(Book.THUMBELINA,  Chapter.THUMBELINA_WEDDING,   Places.GARDEN, "A Wedding Among Flowers"),

        new StoryData(Book.ALICE,       Chapter.ALICE_EVERYDAY,       Places.MEADOW, "A Curious Afternoon"),
        new StoryData(Book.ALICE,       Chapter.ALICE_TEA_PARTY,      Places.GARDEN, "Tea in the Garden"),
        new StoryData(Book.ALICE,       Chapter.ALICE_PARTY,          Places.CASTLE, "The Queen's Party"),
    };

    /// <summary>
    /// Three pages per story, in list order. imageNum names the sprite under
    /// ComicIcon/CHAPTER/; the first two pages share image 1, the third shows image 2.
    /// </summary>
    public static Comic[][] comicList = new Comic[][] {
        new Comic[] { //REDHOOD_EVERYDAY
            new Comic(1, "Red Hood wakes up early in her little village."),
            new Comic(1, "Mother asks her to fetch bread from the baker."),
            new Comic(2, "She waves to her friends all along the road."),
        },
        new Comic[] { //REDHOOD_PLAYING
            new Comic(1, "The sun is warm, and the meadow is full of flowers."),
            new Comic(1, "Red Hood runs and plays with her friends."),
            new Comic(2, "They laugh until the sun goes down."),
        },
        new Comic[] { //REDHOOD_GRANDMA
            new Comic(1, "Grandma is ill, so Red Hood packs a basket of cakes."),
            new Comic(1, "The path to Grandma's house goes through the deep forest."),
            new Comic(2, "A wolf watches her from behind the trees."),
        },
        new Comic[] { //REDHOOD_PARTY
            new Comic(1, "Grandma is well again, and the village throws a party."),
            new Comic(1, "Red Hood helps to hang lanterns in the garden."),
            new Comic(2, "Everyone dances under the bright lanterns."),
        },
        new Comic[] { //CINDERELLA_WORKING
            new Comic(1, "Cinderella sweeps the floor from morning till night."),
            new Comic(1, "Her stepsisters only give her more work."),
            new Comic(2, "Still, she sings softly by the fire."),
        },
        new Comic[] { //CINDERELLA_BALL
            new Comic(1, "The king invites every girl to a royal ball."),
            new Comic(1, "A kind fairy appears and waves her wand."),
            new Comic(2, "At the palace, the prince asks her to dance."),
        },
        new Comic[] { //CINDERELLA_WEDDING
            new Comic(1, "The prince searches the whole land for her."),
            new Comic(1, "The lost shoe fits Cinderella perfectly."),
            new Comic(2, "The bells of the castle ring for their wedding."),
        },
        new Comic[] { //JASMINE_EVERYDAY
            new Comic(1, "Jasmine lives in a palace with wide gardens."),
            new Comic(1, "She longs to see the town beyond the walls."),
            new Comic(2, "Today she walks out among the people."),
        },
        new Comic[] { //JASMINE_PARTY
            new Comic(1, "The palace is lit with a thousand lanterns."),
            new Comic(1, "Guests come from far away for the feast."),
            new Comic(2, "Jasmine greets them all with a bright smile."),
        },
        new Comic[] { //JASMINE_WEDDING
            new Comic(1, "Jasmine has found someone with a kind heart."),
            new Comic(1, "The whole kingdom gathers at the palace."),
            new Comic(2, "They marry under a sky full of stars."),
        },
        new Comic[] { //SNOWWHITE_EVERYDAY
            new Comic(1, "Snow White walks through the quiet woods."),
            new Comic(1, "Birds and deer follow her along the path."),
            new Comic(2, "She finds a tiny cottage among the trees."),
        },
        new Comic[] { //SNOWWHITE_WORKING
            new Comic(1, "The little cottage is dusty and untidy."),
            new Comic(1, "Snow White sweeps, cooks and sews all day."),
            new Comic(2, "Her small friends come home to a shining house."),
        },
        new Comic[] { //SNOWWHITE_WEDDING
            new Comic(1, "The bad spell is broken at last."),
            new Comic(1, "The prince takes Snow White to his castle."),
            new Comic(2, "All her friends from the woods come to the wedding."),
        },
        new Comic[] { //THUMBELINA_EVERYDAY
            new Comic(1, "A tiny girl is born inside a flower."),
            new Comic(1, "She sleeps in a walnut shell with a petal blanket."),
            new Comic(2, "Every morning she sings with the bees."),
        },
        new Comic[] { //THUMBELINA_ADVENTURE
            new Comic(1, "A toad carries Thumbelina away in the night."),
            new Comic(1, "She escapes on a lily leaf down the river."),
            new Comic(2, "A swallow flies her to a warm land."),
        },
        new Comic[] { //THUMBELINA_FAIRY
            new Comic(1, "In the warm land, every flower has a fairy."),
            new Comic(1, "The fairies welcome Thumbelina as a friend."),
            new Comic(2, "They give her a pair of shining wings."),
        },
        new Comic[] { //THUMBELINA_WEDDING
            new Comic(1, "The flower prince is as small as she is."),
            new Comic(1, "He asks Thumbelina to be his bride."),
            new Comic(2, "They marry among the flowers in the sun."),
        },
        new Comic[] { //ALICE_EVERYDAY
            new Comic(1, "Alice reads under a tree on a sleepy afternoon."),
            new Comic(1, "She finds a little door hidden in the hedge."),
            new Comic(2, "On the other side, everything is upside down."),
        },
        new Comic[] { //ALICE_TEA_PARTY
            new Comic(1, "A long table is set for tea in the garden."),
            new Comic(1, "Her new friends pour tea and pass the cakes."),
            new Comic(2, "Everyone tells funny stories until the pot is empty."),
        },
        new Comic[] { //ALICE_PARTY
            new Comic(1, "The queen invites Alice to her party."),
            new Comic(1, "The garden is full of music and bright flags."),
            new Comic(2, "Alice dances until it is time to go home."),
        },
    };

    /// <summary>
    /// currentStory is not range-checked here. It must lie from 0 to list.Length - 1 (19), or the
    /// array access throws IndexOutOfRangeException.
    /// </summary>
    public static StoryData GetCurrentStory() {
        return list[currentStory];
    }

    /// <summary>
    /// Index into list of the book's page-th story, page counting from 1. -1 when the book has no
    /// such story (GENERAL has none).
    /// </summary>
    public static int GetStoryNumber(Book book, int page) {
        // count is the page of the book reached so far. Example: GetStoryNumber(Book.THUMBELINA,
        // 2) skips indices 0 to 12, counts 1 at index 13 and 2 at index 14, and returns 14, the
        // THUMBELINA_ADVENTURE story.
        int count = 0;
        // This is a linear scan over all entries on each call. Because a book's entries are
        // contiguous and in reading order, page order equals list order.
        for (int i = 0; i < list.Length; i++) {
            if (list[i].book == book) {
                count++;
                // A page of 0 or below never matches, since count is at least 1 here, so such
                // pages give -1 like a page past the book's last story.
                if (count == page)
                    return i;
            }
        }
        // Example: Book.CINDERELLA with page 4 finds only 3 matches and ends up here.
        return -1;
    }

    public static string GetChapterTitle(Book book, int page) {
        // There is no check for -1. page must lie from 1 to GetChapterCount(book), or list[-1]
        // throws IndexOutOfRangeException. Example: GetChapterTitle(Book.JASMINE, 3) maps to index
        // 9 and gives "A Wedding Under the Stars".
        return list[GetStoryNumber(book, page)].title;
    }

    /// <summary>
    /// Returns the number of stories of the book, which is the highest valid page for
    /// GetStoryNumber and GetChapterTitle. That is 4 for REDHOOD and THUMBELINA, 3 for the other
    /// books in list, and 0 for a book with no entry.
    /// </summary>
    public static int GetChapterCount(Book book) {
        int count = 0;
        for (int i = 0; i < list.Length; i++) {
            if (list[i].book == book)
                count++;
        }
        return count;
    }
}
