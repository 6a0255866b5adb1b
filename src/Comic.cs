/// <summary>
/// Holds an image number paired with its narration text.
/// </summary>
public class Comic {
  public int imageNum;
  public string naration;

  public Comic(int imageNum, string naration) {
    this.imageNum = imageNum;
    this.naration = naration;
  }
}
