/*
 * Awake caches the scene object named Canvas in a static field, so it can be read through the
 * class without another search.
 */
using UnityEngine;

public class StartTools : MonoBehaviour
{

    public static GameObject Canvas;

    void Awake()
    {
        Canvas = GameObject.Find("Canvas");
    }
}
