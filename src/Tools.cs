/*
 * Declares a single static method whose body is empty.
 */
using UnityEngine;

public class Tools
{
    public static void RectTransAlphaDelay(){
        
    }
}
