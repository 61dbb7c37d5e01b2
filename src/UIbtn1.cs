/*
 * Provides button handlers that step through panels, but only in scene "SampleScene 1"; elsewhere
 * they do nothing. lv1P_zhongdian shows Panel_Mask2_1. lv1P_zhongdian2 hides it and shows
 * pan_Prompt1. lv1P_zhongdian3 hides pan_Prompt1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIbtn1 : MonoBehaviour
{
    public GameObject Panel_Mask2_1;


    public GameObject Panel_Mask2_2;

    public GameObject pan_Prompt1;

    public PlayControl2 playControl2;

    // Start is called before the first frame update
    void Start()
    {

    }


    public void lv1P_zhongdian()
    {
        if (SceneManager.GetActiveScene().name == "SampleScene 1")
        {
            Panel_Mask2_1.SetActive(true);
        }


    }
    public void lv1P_zhongdian2()
    {
        if (SceneManager.GetActiveScene().name == "SampleScene 1")
        {
            Panel_Mask2_1.SetActive(false);

            pan_Prompt1.SetActive(true);
        }


    }

    public void lv1P_zhongdian3()
    {
        if (SceneManager.GetActiveScene().name == "SampleScene 1")
        {
            pan_Prompt1.SetActive(false);
            // Sets playerSuspended to true when the prompt is closed.
            playControl2.playerSuspended = true;
        }


    }
    // Update is called once per frame
    void Update()
    {

    }
}
