/// <summary>
/// Bundles a title with a Book, Chapter and Places value, all set once by the constructor.
/// </summary>
public class StoryData {
  public string title;
  public Book book;
  public Chapter chapter;
  public Places bg;

  public StoryData(Book book, Chapter chapter,Places bg, string title) {
    this.title = title;
    this.book = book;
    this.chapter = chapter;
    this.bg = bg;
  }
}
