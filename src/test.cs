using UnityEngine;

public class test : MonoBehaviour
{
    public GameObject g1;//色块1
    public GameObject g2;//色块2
    // Use this for initialization 
    void Start()
    {
        // Puts g1 first among its siblings so it renders or lays out before the others.
        g1.transform.SetSiblingIndex(0);
        // Passes -1 as the sibling index.
        g2.transform.SetSiblingIndex(-1);
    }

    // Update is called once per frame 
    void Update()
    {

    }
}
