// Stands in for the catch game's bin script, which MiniGame3's scene file would hold: a thrown item
// that lands in the bin (a trigger contact) is counted by MiniGame3Script.ItemToBin and taken away.
using UnityEngine;

public class CatchBin : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        GameObject.Find("Scripts").GetComponent<MiniGame3Script>().ItemToBin();
        Destroy(col.gameObject);
    }
}
