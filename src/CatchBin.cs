using UnityEngine;

// The catch game's bin: a thrown item that lands in it is counted by MiniGame3Script.ItemToBin and
// taken away, which clears activeObject so AddItem can throw the next one.
public class CatchBin : MonoBehaviour {

  void OnTriggerEnter2D(Collider2D col) {
    GameObject.Find("Scripts").GetComponent<MiniGame3Script>().ItemToBin();
    Destroy(col.gameObject);
  }
}
