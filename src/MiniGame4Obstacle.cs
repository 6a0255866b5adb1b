using UnityEngine;

/// <summary>
/// A shelf of the runner. ObstacleSpawner reads code to pick the shelves that may follow it.
/// </summary>
public class MiniGame4Obstacle : MonoBehaviour {
    public int code;
}
