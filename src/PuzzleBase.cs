using UnityEngine;

/// <summary>
/// A grid piece that reports its position to the scene's MiniGame5Script when the mouse is released
/// over it.
/// </summary>
public class PuzzleBase : MonoBehaviour
{
    MiniGame5Script mainScript;
    [HideInInspector]
    public int puzzleNum;
    // Start is called before the first frame update
    void Start()
    {
        // Needs a scene object named "Scripts" holding MiniGame5Script, otherwise clicks throw.
        mainScript = GameObject.Find("Scripts").GetComponent<MiniGame5Script>();
    }
    private void OnMouseUp() {
        mainScript.CheckGrid(transform.position);
    }
    
}
