using UnityEngine;

/// <summary>
/// Holds only a popupBase reference and has no behaviour of its own.
/// </summary>
public class SettingPopup : MonoBehaviour
{

    [SerializeField]
    RectTransform popupBase;
    // Start is called before the first frame update
    void Start()
    {
        
    }

}
