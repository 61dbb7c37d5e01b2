/*
 * Handles the button events of a level's UI and wires them to the map, the player controller, the
 * cameras and the shared music manager. Rotation buttons only raise request flags on mapControl,
 * and the two map-rotate toggles swap between mainCamera and Camera. ChangeCamera parks whichever
 * of those is active behind secondCamera and records it in isMainCamera/isCamera so the second
 * press can restore it. Audio toggles write volumes into the BackMusicManagement singleton, and
 * Panel reads them back so the icons match. When the scene is "SampleScene 1", Start sets the
 * tutorial flags that ChangeCamera, pan_ischangeCamera and the prompt handlers then step through.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;




public class UIBtnEven : MonoBehaviour
{
    /// <summary>
    /// Start reads PlayControl2 from this object, so it must carry that component or every later
    /// use of playControl2 throws.
    /// </summary>
    public GameObject player;//人物

    /// <summary>
    /// Whatever the inspector holds here is replaced in Start by the component found on player.
    /// </summary>
    public PlayControl2 playControl2;
    public MapControl mapControl;
    /// <summary>
    /// Active while mapControl.MapRotateState is true; the map-rotate toggles switch it and Camera
    /// on and off as a pair.
    /// </summary>
    public GameObject mainCamera;//摄像机
    /// <summary>
    /// Only active while ChangeCamera is in its second-camera state; both presses copy Camera's
    /// position and rotation onto it.
    /// </summary>
    public GameObject secondCamera;//第二摄像机
    /// <summary>
    /// Active while the map is not in rotate state; its pose is the one secondCamera starts from.
    /// </summary>
    public GameObject Camera;//摄像机1




    public GameObject pan_Prompt;//提示框
    public GameObject pan_Arrow;//箭头
    public GameObject pan_Mask;//普通Mask
    public GameObject pan_Mask1;//弹出mask
    public Button btn_ChangeCamera;//换摄像机
    public Button btn_MapRotate;//魔法旋转地图
    public Button btn_MapRotate1;//魔法旋转地图1
    public Transform btn_down;//魔法旋转地图（关）
    public Button btn_reGame;//重新游戏
    public Button btn_NextGame;//下一个游戏
    public Animator btnGrid;

    /// <summary>
    /// Replaced in Start by the singleton's click source, so muting that source also silences these
    /// clicks.
    /// </summary>
    public AudioSource audioSource;
    public AudioClip btnClickMusic;
    public Button btn_BackVolume;
    public Button btn_Volume;

    public GameObject pan_isFirstMap;//向下旋转的提示框
    public GameObject shouzhi1;
    public GameObject shouzhi2;
    public GameObject btn_shouzhi1;
    public GameObject btn_shouzhi2;
    public GameObject pan_changeCamea;
    public GameObject pan_changeCamea1;
    public GameObject PanelMaskChange;
    public GameObject panel;
    public GameObject Panel_Mask2_1;
    public GameObject Panel_Mask2_2;

    

    //布尔容器
    public bool isDown = true;
    /// <summary>
    /// Set by ChangeCamera when mainCamera was active on entry, telling the second press to turn it
    /// back on.
    /// </summary>
    public bool isMainCamera = false;
    public bool isCamera = false;
    /// <summary>
    /// True means the next ChangeCamera press leaves the normal view; each press flips it.
    /// </summary>
    bool isChangeCamera = true;
    /// <summary>
    /// Start sets this, ischangeCamera and isInvoke1 to true and islv0map to false only in
    /// "SampleScene 1"; the first return from the second camera clears isFirstMap and isInvoke1.
    /// </summary>
    public bool isFirstMap = false;
    public bool islv0map = true;
    /// <summary>
    /// Mirrors the singleton's musicVolume for the icon; Panel re-derives it, so a toggle made in
    /// another scene is picked up on the next Panel call.
    /// </summary>
    public bool volumeON = true;
    public bool backVolumeON = true;
    public bool isInvoke1 = false;
    public bool ischangeCamera = false;
    public bool isPan_changeCream = true;
    /// <summary>
    /// Tracks whether the pause panel and blur are on, so Panel alternates between its two
    /// branches.
    /// </summary>
    public bool isPanelTrue = false;
    /// <summary>
    /// Runs before Start and needs BackMusicManagement._instance to be set already, otherwise this
    /// access throws.
    /// </summary>
    private void Awake()
    {
        BackMusicManagement._instance.MusicStop();
        
    }
    // Use this for initialization
    void Start()
    {
        // Both values come from the singleton, so the inspector values of audioSource and
        // btnClickMusic are not used after Start.
        audioSource = BackMusicManagement._instance.btnClickMusic;
        btnClickMusic = BackMusicManagement._instance.btnMusicClip;

        playControl2 = player.GetComponent<PlayControl2>();

        // An exact match on the scene name; any other spelling leaves the tutorial flags at their
        // field defaults.
        if (SceneManager.GetActiveScene().name == "SampleScene 1")
        {
            isFirstMap = true;
            islv0map = false;
            ischangeCamera = true;
            isInvoke1 = true;
        }
    }
    #region
    //向右旋转
    public void RightRotate()
    {
        // Only raises a request flag on mapControl; nothing in this class clears it.
        mapControl.addRight = true;
    }
    //向左旋转
    public void LeftRotate()
    {
        mapControl.addLeft = true;
    }
    //向前旋转
    public void FrontRotate()
    {
        mapControl.addFront = true;
    }
    //向下旋转
    public void DownRotate()
    {
        mapControl.addDown = true;
    }
    //向后旋转
    public void BrakwardRotate()
    {
        mapControl.addBrakward = true;
    }
    //向上旋转
    public void TopRotate()
    {
        mapControl.addTop = true;
    }
    /// <summary>
    /// Toggles every effect source at once between 0 and 1; when muting, the click below plays at
    /// volume 0 because audioSource is the same source just muted.
    /// </summary>
    public void VolumeOn()
    {
        if (volumeON)
        {
            BackMusicManagement._instance.musicVolume = 0;
            BackMusicManagement._instance.foodMusic.volume = 0;
            BackMusicManagement._instance.btnClickMusic.volume = 0;
            BackMusicManagement._instance.rotateMusic.volume = 0;
            // Texture 6 goes with the muted state and 7 with full volume; if Resources.Load finds
            // nothing it returns null and texture.width throws before the state flips.
            Texture2D texture = (Texture2D)Resources.Load("UI/Set_game/6", typeof(Texture2D));
            // The rect covers the whole texture and the pivot is its bottom-left corner.
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            btn_Volume.GetComponent<Image>().sprite = sprite;
            volumeON = false;
            audioSource.clip = btnClickMusic;
            audioSource.Play();
        }
        else
        {
            BackMusicManagement._instance.foodMusic.volume = 1;
            BackMusicManagement._instance.btnClickMusic.volume = 1;
            BackMusicManagement._instance.rotateMusic.volume = 1;
            BackMusicManagement._instance.musicVolume = 1;
            Texture2D texture = (Texture2D)Resources.Load("UI/Set_game/7", typeof(Texture2D));
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            btn_Volume.GetComponent<Image>().sprite = sprite;
            volumeON = true;
            audioSource.clip = btnClickMusic;
            audioSource.Play();
        }
    }

    /// <summary>
    /// Same toggle as VolumeOn but touches only the background source and backMusicVolume.
    /// </summary>
    public void BackVolumeOn()
    {
        if (backVolumeON)
        {
            BackMusicManagement._instance.backMusicVolume = 0;
            BackMusicManagement._instance.back.volume = 0;
            Texture2D texture = (Texture2D)Resources.Load("UI/Set_game/6", typeof(Texture2D));
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            btn_BackVolume.GetComponent<Image>().sprite = sprite;
            backVolumeON = false;
            audioSource.clip = btnClickMusic;
            audioSource.Play();
        }
        else
        {
            BackMusicManagement._instance.backMusicVolume = 1;
            BackMusicManagement._instance.back.volume = 1;
            Texture2D texture = (Texture2D)Resources.Load("UI/Set_game/7", typeof(Texture2D));
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            btn_BackVolume.GetComponent<Image>().sprite = sprite;
            backVolumeON = true;
            audioSource.clip = btnClickMusic;
            audioSource.Play();
        }
    }
    /// <summary>
    /// Variant of MapRotateStateBtn that keys off MapRotateState1 and keeps both rotate buttons,
    /// both state flags and the masks in step; presses are ignored while mapControl.Rotateing is
    /// true.
    /// </summary>
    public void MapRotateStateBtn2()
    {

        if (!mapControl.Rotateing)
        {
            if (mapControl.MapRotateState1)
            {
                audioSource.clip = btnClickMusic;
                audioSource.Play();
                pan_Mask.SetActive(false);
                mapControl.ChangeCubeLv(false);
                mainCamera.SetActive(false);
                Camera.SetActive(true);

                Texture2D texture = (Texture2D)Resources.Load("UI/Pan_game/icon_MapRotate_0", typeof(Texture2D));
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
                btn_MapRotate1.GetComponent<Image>().sprite = sprite;
                btn_MapRotate.GetComponent<Image>().sprite = sprite;
                
                mapControl.MapRotateState = false;
                mapControl.MapRotateState1 = false;
                // Leaving rotate mode suspends the player, except in the tutorial scene where the
                // block below lifts it again.
                playControl2.playerSuspended = true;

               
                if (SceneManager.GetActiveScene().name == "SampleScene 1")
                {
                    Panel_Mask2_1.SetActive(true);
                    playControl2.playerSuspended = false;
                }
            }
            else
            {
                audioSource.clip = btnClickMusic;
                audioSource.Play();
                pan_Mask.SetActive(false);
                // Entering rotate mode swaps the normal mask for the popup mask.
                pan_Mask1.SetActive(true);
                mapControl.ChangeCubePlayer();
                mainCamera.SetActive(true);
                Camera.SetActive(false);

                Texture2D texture = (Texture2D)Resources.Load("UI/Pan_game/icon_MapRotate_1", typeof(Texture2D));
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
                btn_MapRotate1.GetComponent<Image>().sprite = sprite;
                btn_MapRotate.GetComponent<Image>().sprite = sprite;
                mapControl.MapRotateState = true;
                mapControl.MapRotateState1 = true;

            }
        }
    }
    /// <summary>
    /// Toggles only MapRotateState and btn_MapRotate's icon, leaving MapRotateState1 and
    /// btn_MapRotate1 as they are; also ignored during a rotation.
    /// </summary>
    public void MapRotateStateBtn()
    {

        if (!mapControl.Rotateing)
        {
            if (mapControl.MapRotateState)
            {
                audioSource.clip = btnClickMusic;
                audioSource.Play();
                mapControl.ChangeCubeLv(false);
                mainCamera.SetActive(false);
                Camera.SetActive(true);

                Texture2D texture = (Texture2D)Resources.Load("UI/Pan_game/icon_MapRotate_0", typeof(Texture2D));
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
                btn_MapRotate.GetComponent<Image>().sprite = sprite;
                mapControl.MapRotateState = false;

            }
            else
            {
                audioSource.clip = btnClickMusic;
                audioSource.Play();
                mapControl.ChangeCubePlayer();
                mainCamera.SetActive(true);
                Camera.SetActive(false);

                Texture2D texture = (Texture2D)Resources.Load("UI/Pan_game/icon_MapRotate_1", typeof(Texture2D));
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
                btn_MapRotate.GetComponent<Image>().sprite = sprite;
                mapControl.MapRotateState = true;

            }
        }
    }
    /// <summary>
    /// Swaps the first finger hint and its button for the second pair.
    /// </summary>
    public void pan_isFirstMapSet()
    {
        shouzhi1.SetActive(false);
        shouzhi2.SetActive(true);
        btn_shouzhi1.SetActive(false);
        btn_shouzhi2.SetActive(true);

    }

    /// <summary>
    /// Closes the hint, suspends the player and schedules pan_ischangeCamera two seconds later.
    /// </summary>
    public void pan_isFirstMapOver()
    {
        pan_isFirstMap.SetActive(false);
  
        playControl2.playerSuspended = true;
        // Invoke finds the method by its string name, so renaming pan_ischangeCamera makes this
        // call do nothing without a compile error.
        Invoke("pan_ischangeCamera", 2);
   
    }

    /// <summary>
    /// Shows the camera-change mask only while isInvoke1 holds, which is from Start in the tutorial
    /// scene until the first return from the second camera.
    /// </summary>
    public void pan_ischangeCamera()
    {
        if (isInvoke1)
        {
            PanelMaskChange.SetActive(true);
        }
    }

    /// <summary>
    /// Two-press toggle between the normal view and secondCamera; ignored while the map is
    /// rotating.
    /// </summary>
    public void ChangeCamera()
    {
        if (!mapControl.Rotateing)
        {
            if (isChangeCamera)
            {
                audioSource.clip = btnClickMusic;
                audioSource.Play();
                Texture2D texture = (Texture2D)Resources.Load("UI/Pan_game/icon_Search_1", typeof(Texture2D));
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
                btn_ChangeCamera.GetComponent<Image>().sprite = sprite;

                if (isFirstMap)
                {
                    pan_isFirstMap.SetActive(true);
                    pan_changeCamea.SetActive(false);
                }

                // Turned on before the copy, and the pose comes from Camera even when Camera
                // itself is inactive.
                secondCamera.SetActive(true);
                secondCamera.transform.position = Camera.transform.position;
                secondCamera.transform.rotation = Camera.transform.rotation;
                if (islv0map)
                {
                    btn_MapRotate.gameObject.SetActive(false);
                }
                // Records which camera was live so the second press restores that one; if both are
                // active, both are recorded and later restored.
                if (mainCamera.activeInHierarchy)
                {
                    isMainCamera = true;
                    mainCamera.SetActive(false);
                }

                if (Camera.activeInHierarchy)
                {
                    isCamera = true;
                    Camera.SetActive(false);
                }
                // Player input stays off for as long as the second camera is shown.
                playControl2.enabled = false;
                isChangeCamera = !isChangeCamera;

            }
            else
            {
                audioSource.clip = btnClickMusic;
                audioSource.Play();
                Texture2D texture = (Texture2D)Resources.Load("UI/Pan_game/icon_Search_0", typeof(Texture2D));
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
                btn_ChangeCamera.GetComponent<Image>().sprite = sprite;
                secondCamera.SetActive(false);
                secondCamera.transform.position = Camera.transform.position;
                secondCamera.transform.rotation = Camera.transform.rotation;
                if (islv0map)
                {
                    btn_MapRotate.gameObject.SetActive(true);
                }
                // One-shot for the tutorial: the first return clears the tutorial flags and opens
                // the rotation prompt through Pan_changeCream1.
                if (ischangeCamera)
                {
                    isInvoke1 = false;
                    isFirstMap = false;
                    pan_changeCamea1.SetActive(false);
                   
                   Pan_changeCream1();
                 
                    ischangeCamera = false;
                }


                isPan_changeCream = false;



                // Restores only the camera recorded on entry, then clears the record so a later
                // entry starts fresh.
                if (isCamera)
                {
                    Camera.SetActive(true);
                    isCamera = false;
                }
                if (isMainCamera)
                {
                    mainCamera.SetActive(true);
                    isMainCamera = false;
                }
                isChangeCamera = !isChangeCamera;
                playControl2.enabled = true;



            }
        }

    }

    /// <summary>
    /// Alternates the button grid's animator between its isDown and isUp bools and swaps the button
    /// icon between ui9 and ui8.
    /// </summary>
    public void DropDown()
    {
        if (isDown)
        {
            audioSource.clip = btnClickMusic;
            audioSource.Play();
            Texture2D texture = (Texture2D)Resources.Load("UI/Pan_game/ui9", typeof(Texture2D));
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            btn_down.GetComponent<Image>().sprite = sprite;
            // Sets isDown or isUp and clears the other, so the grid follows each toggle.
            btnGrid.SetBool("isDown", true);
            btnGrid.SetBool("isUp", false);
            isDown = false;
        }
        else
        {
            audioSource.clip = btnClickMusic;
            audioSource.Play();
            Texture2D texture = (Texture2D)Resources.Load("UI/Pan_game/ui8", typeof(Texture2D));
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
        // Reports the level as not passed before it is ended and reloaded.
        Obberel.AppLogger.onPassFail(false);
        // The scene name minus its first 12 characters is logged, so "SampleScene 3" logs "3"; a
        // scene name shorter than 12 characters makes Substring throw and the reload never
        // happens.
        Obberel.AppLogger.onSubEnd(SceneManager.GetActiveScene().name.Substring(12, SceneManager.GetActiveScene().name.Length - 12));
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Loads the scene named after the button's GameObject, so the button must be named exactly
    /// like the target scene, which must also be in the build.
    /// </summary>
    public void NextGame()
    {
        SceneManager.LoadScene(btn_NextGame.name);
    }

    public void BookGame()
    {
        audioSource.clip = btnClickMusic;
        audioSource.Play();
        Obberel.AppLogger.onPassFail(false);
        // Same 12-character trim as a restart, so only the level number is reported before
        // returning to the level select scene.
        Obberel.AppLogger.onSubEnd(SceneManager.GetActiveScene().name.Substring(12, SceneManager.GetActiveScene().name.Length - 12));
        SceneManager.LoadScene("LevelSelect");
    }

    /// <summary>
    /// Hides the prompt and suspends the player; the variant below also shows the arrow hint.
    /// </summary>
    public void Pan_PromptSetActive()
    {
        playControl2.playerSuspended = true;
        pan_Prompt.SetActive(false);
    }
    public void Pan_PromptSetActive1()
    {
        playControl2.playerSuspended = true;
        pan_Prompt.SetActive(false);
        pan_Arrow.SetActive(true);
    }
    /// <summary>
    /// Hides the prompt, shows the normal mask, lets the player move and reveals the rotate button
    /// under the child path Pan_game/Btn_MapRotate.
    /// </summary>
    public void Pan_PromptSetActive2()
    {
        pan_Mask.SetActive(true);
        playControl2.playerSuspended = false;
        // Transform.Find returns null when a name on the path is missing, which makes this line
        // throw.
        transform.Find("Pan_game").Find("Btn_MapRotate").gameObject.SetActive(true);
        pan_Prompt.SetActive(false);
    }

    /// <summary>
    /// Opens the camera-change panel and hides the change-camera button inside the prompt dialog so
    /// it cannot be pressed twice.
    /// </summary>
    public void Pan_ChangeCream()
    {
        pan_changeCamea.SetActive(true);
        pan_Prompt.SetActive(false);
        playControl2.PromptPanel.transform.Find("Icon_dialog").transform.Find("btn_ChangeCamer").gameObject.SetActive(false);
    }
   /// <summary>
   /// Reached from the first return in ChangeCamera; sets islv0map on the UIBtnEven of the prompt
   /// panel's parent, so the rotate button is hidden again on the next camera change.
   /// </summary>
   public void Pan_changeCream1()
    {
        playControl2.PromptPanel.transform.parent.GetComponent<UIBtnEven>().islv0map = true;
        playControl2.playerSuspended = false;
        // Clears the player's direction so it does not resume a move started before the prompt
        // opens.
        playControl2.direction = Direction.none;
        playControl2.PromptPanel.SetActive(true);
        playControl2.PromptPanel.transform.Find("Icon_dialog").transform.Find("btn_MapRotateTrue").gameObject.SetActive(true);
        playControl2.text.text = "点击旋转按钮滑动魔方旋转场景,寻找终点";
        if (isPan_changeCream)
        {
        }


    }
    /// <summary>
    /// Resyncs both volume icons from the singleton, then toggles the pause panel together with the
    /// blur on all three cameras.
    /// </summary>
    public void Panel()
    {
        audioSource.clip = btnClickMusic;
        audioSource.Play();
        // An exact comparison with 1, so any other stored volume shows the muted icon and sets
        // volumeON false.
        if (BackMusicManagement._instance.musicVolume == 1)
        {
            Texture2D texture = (Texture2D)Resources.Load("UI/Set_game/7", typeof(Texture2D));
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            btn_Volume.GetComponent<Image>().sprite = sprite;

            volumeON = true;
        }
        else
        {
            Texture2D texture = (Texture2D)Resources.Load("UI/Set_game/6", typeof(Texture2D));
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            btn_Volume.GetComponent<Image>().sprite = sprite;

            volumeON = false;
        }


        if (BackMusicManagement._instance.backMusicVolume == 1)
        {
            Texture2D texture = (Texture2D)Resources.Load("UI/Set_game/7", typeof(Texture2D));
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            btn_BackVolume.GetComponent<Image>().sprite = sprite;
            backVolumeON = true;
        }
        else
        {
            Texture2D texture = (Texture2D)Resources.Load("UI/Set_game/6", typeof(Texture2D));
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            btn_BackVolume.GetComponent<Image>().sprite = sprite;

            backVolumeON = false;
        }

        if (!isPanelTrue)
        {
            // Each camera must carry the blur component, otherwise GetComponent returns null and
            // this throws.
            Camera.GetComponent<CameraFilterPack_Blur_Movie>().enabled = true;
            mainCamera.GetComponent<CameraFilterPack_Blur_Movie>().enabled = true;
            secondCamera.GetComponent<CameraFilterPack_Blur_Movie>().enabled = true;
            panel.SetActive(true);
            isPanelTrue = true;
          
            // Player input stays off while the pause panel is open; the other branch turns it back
            // on.
            playControl2.enabled = false;
        }
        else
        {
            Camera.GetComponent<CameraFilterPack_Blur_Movie>().enabled = false;
            mainCamera.GetComponent<CameraFilterPack_Blur_Movie>().enabled = false;
            secondCamera.GetComponent<CameraFilterPack_Blur_Movie>().enabled = false;
            panel.SetActive(false);
            isPanelTrue = false;
            playControl2.enabled = true;


        }
    }
 

    /// <summary>
    /// Only acts in the tutorial scene, closing the second mask and reopening the prompt.
    /// </summary>
    public void Lv1P()
    {
        if (SceneManager.GetActiveScene().name == "SampleScene 1")
        {
            Panel_Mask2_2.SetActive(false);
            pan_Prompt.SetActive(true);
        }
    }

    /// <summary>
    /// Each level loader uses a fixed scene name, which must be in the build or the load fails.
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
    // Update is called once per frame
    void Update()
    {
       

    }
}
