/*
 * Handles the in-game and menu buttons: sound toggles, the settings panel, the collapsible level
 * buttons and scene changes. All audio goes through the BackMusicManagement singleton, whose
 * stored volumes are read back whenever the settings panel opens. Each toggle swaps a button image
 * loaded from Resources and plays the shared click sound. Opening the settings panel pauses map or
 * book movement and blurs both cameras, and closing it reverses both.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIBtnEven1 : MonoBehaviour
{
    public MapControl mapControl;


    /// <summary>
    /// True means the next DropDown press plays the isDown animation.
    /// </summary>
    public bool isDown = true;

    public bool isMainCamera = false;
    public bool isCamera = false;

    public GameObject Camera;
    public GameObject mainCamera;

    public GameObject pan_Prompt;
    public GameObject pan_Arrow;

    public GameObject pan_Mask;
    public GameObject pan_Mask1;

    public Button btn_ChangeCamera;
    public Button btn_MapRotate;
    public Button btn_MapRotate1;
    //关卡 伸缩按钮
    public Transform btn_down;
    public Button btn_reGame;
    public Button btn_NextGame;
    //关卡 按钮动画
    public Animator btnGrid;

    public AudioSource audioSource;
    public AudioClip btnClickMusic;

    /// <summary>
    /// Uses the manager's click source and clip rather than its own, so muting that source through
    /// VolumeOn also silences these clicks.
    /// </summary>
    private void Start()
    {
        audioSource = BackMusicManagement._instance.btnClickMusic;
        btnClickMusic = BackMusicManagement._instance.btnMusicClip;
    }
    /// <summary>
    /// Awake runs before Start, so the manager's _instance must already exist when this scene
    /// loads.
    /// </summary>
    private void Awake()
    {
        BackMusicManagement._instance.MusicStop();
    }

    public bool volumeON = true;//关卡 内音量开关
    public bool backVolumeON = true;//主页面 背景音乐音量开关
    public Button btn_BackVolume;//背景音乐音量开关按钮
    public Button btn_Volume;//关卡 内音量开关按钮
    public GameObject ShuAll;
    public GameObject mapMove;

    /// <summary>
    /// 关卡内 音量开关
    /// </summary>
    public void VolumeOn()
    {
        // musicVolume records the choice on the manager as 0 or 1, and Panel later compares it
        // with exactly 1 to rebuild this button's state.
        if (volumeON == true)
        {
            BackMusicManagement._instance.musicVolume = 0;
            BackMusicManagement._instance.foodMusic.volume = 0f;
            BackMusicManagement._instance.btnClickMusic.volume = 0f;
            BackMusicManagement._instance.rotateMusic.volume = 0f;

            // Image 6 marks off and image 7 marks on; the texture must load from UI/Set_game under
            // a Resources folder, or reading texture.width throws.
            Texture2D texture = Resources.Load("UI/Set_game/6", typeof(Texture2D)) as Texture2D;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            btn_Volume.GetComponent<Image>().sprite = sprite;

            volumeON = false;

            // The click plays on the source that was just set to volume 0, so turning sound off is
            // silent and turning it on is audible.
            audioSource.clip = btnClickMusic;
            audioSource.Play();
        }
        else
        {
            BackMusicManagement._instance.foodMusic.volume = 1f;
            BackMusicManagement._instance.btnClickMusic.volume = 1f;
            BackMusicManagement._instance.rotateMusic.volume = 1f;

            BackMusicManagement._instance.musicVolume = 1;

            Texture2D texture = Resources.Load("UI/Set_game/7", typeof(Texture2D)) as Texture2D;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            btn_Volume.GetComponent<Image>().sprite = sprite;

            volumeON = true;

            audioSource.clip = btnClickMusic;
            audioSource.Play();
        }
    }

    /// <summary>
    /// 背景音乐 音量开关
    /// </summary>
    public void BackVolumeOn()
    {
        if (backVolumeON == true)
        {
            // Only the background track changes here; in-level effects are controlled by VolumeOn.
            BackMusicManagement._instance.backMusicVolume = 0f;
            BackMusicManagement._instance.back.volume = 0f;

            Texture2D texture = Resources.Load("UI/Set_game/6", typeof(Texture2D)) as Texture2D;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            btn_BackVolume.GetComponent<Image>().sprite = sprite;

            backVolumeON = false;
            audioSource.clip = btnClickMusic;
            audioSource.Play();
        }
        else
        {
            BackMusicManagement._instance.backMusicVolume = 1f;
            BackMusicManagement._instance.back.volume = 1f;

            Texture2D texture = Resources.Load("UI/Set_game/7", typeof(Texture2D)) as Texture2D;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            btn_BackVolume.GetComponent<Image>().sprite = sprite;

            backVolumeON = true;

            audioSource.clip = btnClickMusic;
            audioSource.Play();
        }
    }


    /// <summary>
    /// Settings panel shown and hidden by Panel, with isPanelTrue tracking whether it is open.
    /// </summary>
    public GameObject panel;
    /// <summary>
    /// 设置面板 开关
    /// </summary>
    public void Panel()
    {
        audioSource.clip = btnClickMusic;
        audioSource.Play();

        // The local flags start true on every load, so the button images and flags are resynced
        // from the manager's stored volumes before the panel opens; any value other than exactly 1
        // counts as off.
        if (BackMusicManagement._instance.musicVolume == 1)
        {
            Texture2D texture = Resources.Load("UI/Set_game/7", typeof(Texture2D)) as Texture2D;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            btn_Volume.GetComponent<Image>().sprite = sprite;

            volumeON = true;
        }
        else
        {
            Texture2D texture = Resources.Load("UI/Set_game/6", typeof(Texture2D)) as Texture2D;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            btn_Volume.GetComponent<Image>().sprite = sprite;

            volumeON = false;
        }

        if (BackMusicManagement._instance.backMusicVolume == 1)
        {
            Texture2D texture = Resources.Load("UI/Set_game/7", typeof(Texture2D)) as Texture2D;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            btn_BackVolume.GetComponent<Image>().sprite = sprite;

            backVolumeON = true;
        }
        else
        {
            Texture2D texture = Resources.Load("UI/Set_game/6", typeof(Texture2D)) as Texture2D;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            btn_BackVolume.GetComponent<Image>().sprite = sprite;

            backVolumeON = false;
        }


        if (isPanelTrue == false)
        {
            // The LevelSelect scene moves a book through ShuAll and every other scene moves a map,
            // so only the matching mover is paused.
            if (SceneManager.GetActiveScene().name == "LevelSelect")
            {
                ShuAll.GetComponent<BookMove>().enabled = false;
            }
            else
            {
                mapMove.GetComponent<MapMove>().enabled = false;
            }

            //开启背景模糊
            mainCamera.GetComponent<CameraFilterPack_Blur_Movie>().enabled = true;
            Camera.GetComponent<CameraFilterPack_Blur_Movie>().enabled = true;

            panel.SetActive(true);
            isPanelTrue = true;
        }
        else
        {
            if (SceneManager.GetActiveScene().name == "LevelSelect")
            {
                ShuAll.GetComponent<BookMove>().enabled = true;
            }
            else
            {
                mapMove.GetComponent<MapMove>().enabled = true;
            }

            //关闭背景模糊
            mainCamera.GetComponent<CameraFilterPack_Blur_Movie>().enabled = false;
            Camera.GetComponent<CameraFilterPack_Blur_Movie>().enabled = false;

            panel.SetActive(false);
            isPanelTrue = false;
        }


    }
    /// <summary>
    /// Starts false, so the first Panel call opens the panel.
    /// </summary>
    public bool isPanelTrue = false;

    /// <summary>
    /// 任务/重新开始伸缩开关
    /// </summary>
    public void DropDown()
    {
        // Both animator bools are set on every press so that exactly one of isDown and isUp is
        // true, and the image alternates between ui9 and ui8.
        if (isDown)
        {
            audioSource.clip = btnClickMusic;
            audioSource.Play();

            Texture2D texture = Resources.Load("UI/Pan_game/ui9", typeof(Texture2D)) as Texture2D;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            btn_down.GetComponent<Image>().sprite = sprite;

            btnGrid.SetBool("isDown", true);
            btnGrid.SetBool("isUp", false);

            isDown = false;
        }
        else
        {
            audioSource.clip = btnClickMusic;
            audioSource.Play();
            Texture2D texture = Resources.Load("UI/Pan_game/ui8", typeof(Texture2D)) as Texture2D;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            btn_down.GetComponent<Image>().sprite = sprite;

            btnGrid.SetBool("isUp", true);
            btnGrid.SetBool("isDown", false);

            isDown = true;
        }

    }

    public void RemoveGame()
    {
        audioSource.clip = btnClickMusic;
        audioSource.Play();
        // Reloads the active scene by name, which restarts the level.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void RemoveHome()
    {
        audioSource.clip = btnClickMusic;
        audioSource.Play();
        SceneManager.LoadScene("StartGame 1");
    }

    public void NextGame()
    {
        // The next scene's name comes from the button's GameObject name, so each level's button
        // must be named after the scene it leads to.
        SceneManager.LoadScene(btn_NextGame.name);
    }


    #region 打开关卡目录
    public void BookGame()
    {
        audioSource.clip = btnClickMusic;
        audioSource.Play();
        SceneManager.LoadScene("LevelSelect");
    }
    #endregion

    #region 关卡测试
    /// <summary>
    /// Each test button loads a scene named SampleScene followed by its number, and these scenes
    /// must be in the build settings.
    /// </summary>
    public void Lv1()
    {
        SceneManager.LoadScene("SampleScene 1");
    }
    public void Lv2()
    {
        SceneManager.LoadScene("SampleScene 2");
    }

    public void Lv3()
    {
        SceneManager.LoadScene("SampleScene 3");
    }
    public void Lv4()
    {
        SceneManager.LoadScene("SampleScene 4");
    }

    public void Lv5()
    {
        SceneManager.LoadScene("SampleScene 5");
    }
    public void Lv6()
    {
        SceneManager.LoadScene("SampleScene 6");
    }
    public void Lv7()
    {
        SceneManager.LoadScene("SampleScene 7");
    }
    public void Lv8()
    {
        SceneManager.LoadScene("SampleScene 8");
    }
    public void Lv9()
    {
        SceneManager.LoadScene("SampleScene 9");
    }
    #endregion


    void Update()
    {

    }

}
