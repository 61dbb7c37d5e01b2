/*
 * Slides a level-select map panel sideways between anchored x -235 and 235 while a horizontal drag
 * is held, and restores its look from saved progress. Start takes the click sound source and clip
 * from BackMusicManagement._instance and sets Animator bools from the "Lv" key and the active
 * scene name. OnGUI turns a drag into a direction state, Update applies it each frame through
 * MapMoveLeft or MapMoveRight, and a release clears it. Star buttons call PanMask, which plays the
 * click, tweens a sibling and passes the button's name to MaskLv; when the tween ends, PanMask1
 * opens the mask panel. ReturnLoad tweens its button and then loads LevelSelect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 关卡地图界面移动的类
/// </summary>
public class MapMove : MonoBehaviour
{

    /// <summary>
    /// 遮罩的物体
    /// </summary>
    public GameObject pan_mask;

    /// <summary>
    /// 获取动画系统
    /// </summary>
    public Animator animator;
    /// <summary>
    /// 计算机上的音频源
    /// </summary>
    public AudioSource audioSource;
    /// <summary>
    /// 按键音频源
    /// </summary>
    public AudioClip btnClickMusic;
    /// <summary>
    /// 设置按钮物体
    /// </summary>
    public GameObject setBtn;


    //记录枚举变量
    public MapMoveLeftRight mapMoveLeftRight = MapMoveLeftRight.None;

    //记录二维坐标
    Vector2 touchFirst = Vector2.zero;
    /// <summary>
    /// touchFirst is moved to touchSecond after each handled drag event, so every step is measured
    /// from the previous event.
    /// </summary>
    Vector2 touchSecond = Vector2.zero;

    //向左移动
    public bool leftTrue = true;
    //向右移动
    public bool rightTrue = true;

    /// <summary>
    /// 触摸移动的速度
    /// </summary>
    public float moveSpeed;
    // Start is called before the first frame update
    void Start()
    {
        // Start replaces any inspector values of audioSource and btnClickMusic with the
        // singleton's, so BackMusicManagement._instance must be set before this Start runs.
        audioSource = BackMusicManagement._instance.btnClickMusic;
        btnClickMusic = BackMusicManagement._instance.btnMusicClip;
        Debug.Log(btnClickMusic.name);
        animator = transform.GetComponent<Animator>();
        // With no "Lv" key the map is set up as for level 0. Each value check below runs on its
        // own. E.g. "Lv" 5 in LevelSelect_2 puts the map at -235 and sets level_6 and
        // islevel_point_6.
        if (PlayerPrefs.HasKey("Lv"))
        {
            if (PlayerPrefs.GetInt("Lv") == 0)
            {
                animator.SetBool("level_1", true);
                animator.SetBool("islevel_point_1", true);
                animator.SetBool("islevel_point_4", false);
            }

            if (PlayerPrefs.GetInt("Lv") == 1)
            {
                // Levels 1 and 2 start with the map at x -235, the value MapMoveLeft snaps to.
                // These branches run in either scene.
                transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-235, 0);
                animator.SetBool("level_1", false);
                animator.SetBool("islevel_point_1", false);
                animator.SetBool("level_2", true);
                animator.SetBool("islevel_point_2", true);
            }

            if (PlayerPrefs.GetInt("Lv") == 2)
            {
                transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-235, 0);
                animator.SetBool("level_1", false);
                animator.SetBool("islevel_point_1", false);
                animator.SetBool("level_3", true);
                animator.SetBool("islevel_point_3", true);

            }
            //如果在第一个场景，并且通过了第三关
            if (SceneManager.GetActiveScene().name == "LevelSelect_1")
            {
                // In LevelSelect_1, any value of 3 or more marks the first map as finished and
                // hides point 4.
                if (PlayerPrefs.GetInt("Lv") >= 3)
                {
                    animator.SetBool("level_1Over", true);
                    animator.SetBool("islevel_point_4", false);
                }
            }

            // In LevelSelect_2, a value of 3 only shows point 4 and leaves the map where it is.
            // Values 4 to 8 set level_(Lv+1) and its point, and 5 to 8 also move the map to -235.
            // A value of 9 sets level_10 with no point.
            if (SceneManager.GetActiveScene().name == "LevelSelect_2")
            {
                if (PlayerPrefs.GetInt("Lv") == 3)
                {
                    animator.SetBool("islevel_point_4", true);
                }
                if (PlayerPrefs.GetInt("Lv") == 4)
                {
                    animator.SetBool("islevel_point_4", false);
                    animator.SetBool("level_5", true);
                    animator.SetBool("islevel_point_5", true);
                }
                if (PlayerPrefs.GetInt("Lv") == 5)
                {
                    transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-235, 0);
                    animator.SetBool("islevel_point_4", false);
                    animator.SetBool("level_6", true);
                    animator.SetBool("islevel_point_6", true);
                }
                if (PlayerPrefs.GetInt("Lv") == 6)
                {
                    transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-235, 0);
                    animator.SetBool("islevel_point_4", false);
                    animator.SetBool("level_7", true);
                    animator.SetBool("islevel_point_7", true);
                }
                if (PlayerPrefs.GetInt("Lv") == 7)
                {
                    transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-235, 0);
                    animator.SetBool("islevel_point_4", false);
                    animator.SetBool("level_8", true);
                    animator.SetBool("islevel_point_8", true);
                }
                if (PlayerPrefs.GetInt("Lv") == 8)
                {
                    transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-235, 0);
                    animator.SetBool("islevel_point_4", false);
                    animator.SetBool("level_9", true);
                    animator.SetBool("islevel_point_9", true);
                }
                if (PlayerPrefs.GetInt("Lv") == 9)
                {
                    transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-235, 0);
                    animator.SetBool("islevel_point_4", false);
                    animator.SetBool("level_10", true);
                }
                // islevel_point_1 is cleared for every value in this scene, after the checks
                // above.
                animator.SetBool("islevel_point_1", false);
            }
        }
        else
        {
            animator.SetBool("level_1", true);
            animator.SetBool("islevel_point_1", true);
            animator.SetBool("islevel_point_4", false);
        }

    }

    /// <summary>
    /// 重置等级为第一关
    /// </summary>
    public void ReSetIntLv()
    {
        // The key is set to 0 rather than deleted, so the next Start takes the Lv 0 branch; Save
        // writes it out at once.
        PlayerPrefs.SetInt("Lv", 0);
        PlayerPrefs.Save();
    }
    // Update is called once per frame
    void Update()
    {

        //调用地图左右移动的方法
        switch (mapMoveLeftRight)
        {
            // Unlike BookMove, the move methods never clear this state; the release in OnGUI does,
            // so the map only slides while the press is held.
            case MapMoveLeftRight.None:
                break;
            case MapMoveLeftRight.Left:
                MapMoveLeft();
                break;
            case MapMoveLeftRight.Right:
                MapMoveRight();
                break;
        }
    }



    /// <summary>
    /// 检测鼠标点击实现手机触摸移动的功能
    /// </summary>
    private void OnGUI()
    {
        switch (Event.current.type)
        {
            case EventType.Repaint:
                break;
            case EventType.MouseDown:
                //射线检测点击的物体
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                //获取当前鼠标点击的坐标
                touchFirst = Event.current.mousePosition;
                //RayCast射线检测碰撞
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    //划线可看效果
                    Debug.DrawLine(ray.origin, hit.point);
                }
                break;
            case EventType.Layout:
                break;
            case EventType.DragUpdated:
                break;
            case EventType.MouseDrag:
                // Drags are read only while idle. Here a drag toward larger x selects Right, the
                // opposite mapping to BookMove. The 3-pixel threshold and the tie rule are the
                // same, e.g. a step of (-6, 2) selects Left.
                if (mapMoveLeftRight == MapMoveLeftRight.None)
                {
                    touchSecond = Event.current.mousePosition;
                    //两个全局坐标，得到一个向量
                    Vector2 horizontalValue = touchSecond - touchFirst;
                    //横、纵向的分量
                    float touchValueX = horizontalValue.x;
                    float touchValueY = horizontalValue.y;
                    //y方向上的距离小，认定水平移动
                    if (Mathf.Abs(touchValueX) >= Mathf.Abs(touchValueY))
                    {
                        //判断左滑右滑，设置一个超出三个像素有效
                        if (Mathf.Abs(touchValueX) > 3)
                        {
                            //当前坐标大于开始坐标，右滑
                            if (touchSecond.x > touchFirst.x)
                            {
                                Debug.Log("向右");
                                mapMoveLeftRight = MapMoveLeftRight.Right;
                                rightTrue = true;
                            }
                            //否则左滑
                            else if (touchSecond.x < touchFirst.x)
                            {
                                mapMoveLeftRight = MapMoveLeftRight.Left;
                                leftTrue = true;
                                Debug.Log("向左");
                            }
                        }
                    }
                    //否则竖直移动
                    else if (Mathf.Abs(touchValueY) > Mathf.Abs(touchValueX))
                    {
                        //设置三个像素有效
                        if (Mathf.Abs(touchValueY) > 3)
                        {
                            //当前坐标大于开始坐标，向下
                            if (touchSecond.y > touchFirst.y)
                            {
                                Debug.Log("向下");
                            }
                            //否则向上
                            else if (touchSecond.y < touchFirst.y)
                            {
                                Debug.Log("向上");
                            }
                        }
                    }
                    //更新位置坐标
                    touchFirst = touchSecond;
                }
                break;
            case EventType.Ignore:
                break;
            case EventType.KeyDown:
                break;
            case EventType.MouseUp:
                // Releasing stops any slide in progress, wherever the map is.
                mapMoveLeftRight = MapMoveLeftRight.None;
                break;
        }
    }

    /// <summary>
    /// 地图向左移动
    /// </summary>
    public void MapMoveLeft()
    {
        // Each frame while x is above -235 and leftTrue holds, the map moves left by moveSpeed
        // times the frame time. E.g. moveSpeed 100 at 0.02 s per frame is 2 units. Within 0.05 of
        // -235 it is snapped there and leftTrue is cleared, so later frames of the same drag do
        // nothing.
        if (transform.GetComponent<RectTransform>().anchoredPosition.x > -235)
        {
            if (leftTrue)
            {
                //运动
                transform.GetComponent<RectTransform>().anchoredPosition = Vector2.left * Time.deltaTime * moveSpeed + transform.GetComponent<RectTransform>().anchoredPosition;
                if (Mathf.Abs(transform.localPosition.x + 235f) <= 0.05f)
                {
                    transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-235, 0);
                    leftTrue = false;
                }
            }
        }
    }

    /// <summary>
    /// 地图向右移动
    /// </summary>
    public void MapMoveRight()
    {
        // Mirror of MapMoveLeft, with the bound and snap point at 235.
        if (transform.GetComponent<RectTransform>().anchoredPosition.x < 235)
        {
            if (rightTrue)
            {
                //运动
                transform.GetComponent<RectTransform>().anchoredPosition = Vector2.right * Time.deltaTime * moveSpeed + transform.GetComponent<RectTransform>().anchoredPosition;
                if (Mathf.Abs(transform.localPosition.x - 235) <= 0.05f)
                {
                    transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(235, 0);
                    rightTrue = false;
                }
            }

        }
    }

    /// <summary>
    /// 点击星星的方法
    /// </summary>
    public void PanMask()
    {
        // The clicked star is the EventSystem's selected object. Sibling 1 of its parent is scaled
        // to 1.3 over 0.5 s, and PanMask1 runs when that ends. buttonName is set now, before the
        // tween; MaskLv.Lv1 loads a scene of that name, so a star's object name must be a scene
        // name.
        audioSource.clip = btnClickMusic;
        audioSource.Play();
        GameObject starBtn = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        starBtn.transform.parent.GetChild(1).DOScale(1.3f, 0.5f).OnComplete(PanMask1);
        pan_mask.GetComponent<MaskLv>().buttonName = starBtn.name;
    }
    /// <summary>
    /// 点击星星的方法1
    /// </summary>
    public void PanMask1()
    {
        // The settings button is hidden while the mask panel is shown.
        setBtn.SetActive(false);
        pan_mask.SetActive(true);
        // The selection is read again after the tween, so whichever button is selected when it
        // ends sets buttonName; with none selected the star pressed in PanMask stays.
        GameObject starBtn = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        if (starBtn != null)
            pan_mask.GetComponent<MaskLv>().buttonName = starBtn.name;
    }

    /// <summary>
    /// 点击返回按钮的方法
    /// </summary>
    public void ReturnLoad()
    {
        // Same click-and-tween pattern as PanMask, scaling the return button itself to 1.1 over
        // 0.2 s before the scene load.
        audioSource.clip = btnClickMusic;
        audioSource.Play();
        GameObject returnBtn = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        returnBtn.transform.DOScale(1.1f, 0.2f).OnComplete(ReturnLoad1);
    }
    /// <summary>
    /// 点击返回按钮的方法1
    /// </summary>
    public void ReturnLoad1()
    {
        // LevelSelect is loaded by name, so it has to be in the build's scene list.
        SceneManager.LoadScene("LevelSelect");
    }


}
