/*
 * Starts the first level from a menu. Btn keeps the music manager and canGo alive across the load,
 * shows the loading panel and opens SampleScene. A coroutine waits for that scene; LoadPan then
 * freezes the player and fills the slider over 6 s, and LoadLv1 fades in the text panel and
 * destroys canGo.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    public Image blackImage;
    public GameObject loadPanGo;
    public GameObject BackMusicManagement;
    public GameObject canGo;

    public Slider slider;
    public PlayerControl pc;

    // Start is called before the first frame update
    void Start()
    {

    }

    public GameObject textPanel;
    public void TextPanel()
    {
        textPanel = GameObject.Find("Canvas").transform.Find("TextPanel").gameObject;
        textPanel.transform.GetComponent<Image>().DOColor(new Color(0, 0, 0, 0.5f), 1).OnComplete(TextShow);
    }

    public void TextShow()
    {
        textPanel.transform.Find("Text").gameObject.SetActive(true);
    }


    public void LoadPan()
    {
        // Finds the player in the new scene by the hierarchy path GameObject1/Player.
        pc = GameObject.Find("GameObject1").transform.Find("Player").GetComponent<PlayerControl>();
        pc.enabled = false;
        slider.DOValue(1, 6).OnComplete(LoadLv1);
    }

    public void LoadLv1()
    {
        TextPanel();
        Destroy(canGo);
    }

    public void Btn()
    {
        Btn2();
    }
    public void Btn2()
    {
        loadPanGo.SetActive(true);
        DontDestroyOnLoad(BackMusicManagement);
        DontDestroyOnLoad(canGo);

        // The coroutine checks every 0.1 s until SampleScene is active, and it runs only while
        // this component's GameObject survives the load.
        StartCoroutine(WaitForSampleScene());

        SceneManager.LoadScene("SampleScene");
    }

    // Update is called once per frame
    void Update()
    {

    }



    IEnumerator WaitForSampleScene()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            Scene nowScene = SceneManager.GetActiveScene();
            if (nowScene.name == "SampleScene")
            {
                LoadPan();
                yield break;
            }
        }
    }
}
