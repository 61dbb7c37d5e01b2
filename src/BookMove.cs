/*
 * Runs a horizontal row of books, the children of this transform, driven by mouse or touch input
 * read in OnGUI. A press raycasts for a book on layer 8, while a horizontal drag of more than 3
 * pixels picks a direction instead. Update then calls BookMoveLeft or BookMoveRight each frame
 * until the neighbouring book reaches the centre and the row snaps into place. LevelNow is the
 * 1-based position of the centred book, shared by both move methods. A release on a book with no
 * drag in between opens it: the scene name goes to BookMaskLoad, the open-book model takes the
 * book's place and materials, and this component turns itself off.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 书本移动的类
/// </summary>
public class BookMove : MonoBehaviour
{
    /// <summary>
    /// 加载场景物体
    /// </summary>
    public GameObject loadScence;
    /// <summary>
    /// 打开书本物体
    /// </summary>
    public GameObject bookOpen;
    /// <summary>
    /// 书本1物体
    /// </summary>
    public GameObject shu1;
    /// <summary>
    /// 书本2物体
    /// </summary>
    public GameObject shu2;
    /// <summary>
    /// 书本3物体
    /// </summary>
    public GameObject shu3;
    /// <summary>
    /// 模型2的物体
    /// </summary>
    public GameObject meshshu2;
    /// <summary>
    /// 模型3的物体
    /// </summary>
    public GameObject meshshu3;
    /// <summary>
    /// 模型4的物体
    /// </summary>
    public GameObject meshshu4;
    /// <summary>
    /// 模型5的物体
    /// </summary>
    public GameObject meshshu5;

    /// <summary>
    /// 获取点击到的物体
    /// </summary>
    public string bookName;

    /// <summary>
    /// 临时获取的父物体
    /// </summary>
    public GameObject tempGo;

    /// <summary>
    /// 触摸移动的速度
    /// </summary>
    public float moveSpeed;

    //记录二维坐标
    Vector2 touchFirst = Vector2.zero;
    /// <summary>
    /// touchFirst is moved to touchSecond after every handled drag event, so each drag step is
    /// measured from the previous event, not from the press.
    /// </summary>
    Vector2 touchSecond = Vector2.zero;

    //记录枚举变量
    public BookMoveLeftRight bookMoveLeftRight = BookMoveLeftRight.None;
    //记录等级的状态
    public int LevelNow = 1;
    //击中的bool
    public bool clickBook = false;
    //是否飘动
    public bool isbookup = false;
    //向左移动
    public bool leftTrue = true;
    //向右移动
    public bool rightTrue = true;
    // Start is called before the first frame update
    void Start()
    {
        // Saved progress lives under the "Lv" key. Only a value above 2, e.g. 3, enables shu2's
        // collider so the raycast in OnGUI can hit it. It also reskins children 0 to 2 of shu2's
        // parent, using meshshu4's material for child 0 and meshshu5's for children 1 and 2; with
        // no key, or a value of 2 or less, nothing changes.
        if (PlayerPrefs.HasKey("Lv"))
        {
            if (PlayerPrefs.GetInt("Lv") > 2)
            {
                shu2.GetComponent<BoxCollider>().enabled = true;
                shu2.transform.parent.GetChild(0).GetComponent<MeshRenderer>().material = meshshu4.transform.GetComponent<MeshRenderer>().material;
                shu2.transform.parent.GetChild(1).GetComponent<MeshRenderer>().material = meshshu5.transform.GetComponent<MeshRenderer>().material;
                shu2.transform.parent.GetChild(2).GetComponent<MeshRenderer>().material = meshshu5.transform.GetComponent<MeshRenderer>().material;
            }
        }
    }

    /// <summary>
    /// 书本飘动的方法
    /// </summary>
    public void BookUp()
    {
        // Each call lifts every child one unit along its own up axis and grows its scale by the
        // frame time; Update calls it once per frame while isbookup is true.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).Translate(Vector3.up);
            transform.GetChild(i).localScale += Vector3.one * Time.deltaTime;
        }

    }
    // Update is called once per frame
    void Update()
    {
        //调用书本左右移动的方法
        switch (bookMoveLeftRight)
        {
            // A drag in OnGUI sets this state, and the move methods put it back to None once the
            // row snaps or there is no book to move to. Drags are ignored while it is not None, so
            // one swipe makes one step.
            case BookMoveLeftRight.None:
                break;
            case BookMoveLeftRight.Left:
                BookMoveLeft();
                break;
            case BookMoveLeftRight.Right:
                BookMoveRight();
                break;
        }
        if (isbookup)
        {
            BookUp();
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
                    // Only layer 8 counts as a book. The hit's parent is kept because the whole
                    // book is that parent: MouseUp reads its children 0 to 3 for materials and the
                    // scene name.
                    if (hit.collider.gameObject.layer == 8)
                    {
                        clickBook = true;
                        bookName = hit.transform.name;
                        tempGo = hit.transform.parent.gameObject;
                    }
                }
                break;
            case EventType.Layout:
                break;
            case EventType.DragUpdated:
                break;
            case EventType.MouseDrag:
                // Any drag clears clickBook, so a press that turns into a swipe does not open the
                // book on release.
                if (bookMoveLeftRight == BookMoveLeftRight.None)
                {
                    if (clickBook)
                    {
                        clickBook = false;
                    }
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
                                // A drag toward larger x selects Left, which runs BookMoveLeft and
                                // centres the book before the current one.
                                bookMoveLeftRight = BookMoveLeftRight.Left;
                                leftTrue = true;
                                Debug.Log("向左");
                            }
                            //否则左滑
                            else if (touchSecond.x < touchFirst.x)
                            {
                                Debug.Log("向右");
                                bookMoveLeftRight = BookMoveLeftRight.Right;
                                rightTrue = true;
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
                // clickBook is still true only when a book was pressed and no drag came before
                // this release.
                if (clickBook)
                {
                    //得到要加载的场景名
                    loadScence.GetComponent<BookMaskLoad>().loadSceneName = tempGo.transform.GetChild(3).name;
                    isbookup = true;
                    tempGo.SetActive(false);
                    bookOpen.SetActive(true);
                    bookOpen.transform.position = tempGo.transform.position;
                    //书本展示
                    bookOpen.transform.Find("对象001").GetComponent<SkinnedMeshRenderer>().materials = tempGo.transform.GetChild(0).GetComponent<MeshRenderer>().materials;
                    bookOpen.transform.Find("对象002").GetComponent<SkinnedMeshRenderer>().materials = tempGo.transform.GetChild(1).GetComponent<MeshRenderer>().materials;
                    bookOpen.transform.Find("对象003").GetComponent<MeshRenderer>().materials = tempGo.transform.GetChild(2).GetComponent<MeshRenderer>().materials;
                    // Disabling the component stops its Update and OnGUI calls, so no further
                    // press, drag or move is handled here.
                    this.enabled = false;

                }
                break;
        }
    }

    /// <summary>
    /// 书本向左移动的方法
    /// </summary>
    public void BookMoveLeft()
    {
        // Child LevelNow-1 is the centred book and child LevelNow-2 the one before it. With
        // LevelNow 1 that index would be -1, so the move is cancelled at once. While leftTrue
        // holds, each frame slides every child by moveSpeed times the frame time, growing the
        // incoming book and shrinking the current one.
        if (LevelNow - 2 >= 0)
        {
            if (leftTrue)
            {
                for (int i = 0; i < transform.childCount; i++)
                {
                    //如果是前一本书
                    if (i == LevelNow - 2)
                    {
                        //运动
                        transform.GetChild(i).Translate(Vector3.left * Time.deltaTime * moveSpeed);
                        //放大
                        transform.GetChild(i).localScale += Vector3.one * 0.5f * Time.deltaTime * moveSpeed;
                        // Once the incoming book's local x is within 0.05 of 0, the row is laid
                        // out exactly. That book goes to x 0 at scale 3 with its child 3 shown,
                        // and the others sit 2 units apart at scale 2 with child 3 hidden. E.g. at
                        // i = 1, child 0 goes to x -2, child 2 to 2 and child 3 to 4.
                        if (Mathf.Abs(transform.GetChild(i).localPosition.x) <= 0.05f)
                        {
                            transform.GetChild(i).position = new Vector3(0, transform.GetChild(i).position.y, transform.GetChild(i).position.z);
                            transform.GetChild(i).localScale = new Vector3(3, 3, 3);
                            transform.GetChild(i).GetChild(3).gameObject.SetActive(true);
                            //中间的前一本进行运动
                            for (int j = i - 1; j >= 0; j--)
                            {
                                transform.GetChild(j).position = new Vector3((-2) * (i - j), transform.GetChild(j).position.y, transform.GetChild(j).position.z);
                                transform.GetChild(j).localScale = new Vector3(2, 2, 2);
                                transform.GetChild(j).GetChild(3).gameObject.SetActive(false);

                            }
                            //中间的后一本进行运动
                            for (int j = i + 1; j < transform.childCount; j++)
                            {
                                transform.GetChild(j).position = new Vector3(2 * (j - i), transform.GetChild(j).position.y, transform.GetChild(j).position.z);
                                transform.GetChild(j).localScale = new Vector3(2, 2, 2);
                                transform.GetChild(j).GetChild(3).gameObject.SetActive(false);

                            }
                            // Clearing leftTrue and resetting the state to None ends the step, and
                            // LevelNow drops by one to name the new centre.
                            leftTrue = false;
                            LevelNow--;
                            bookMoveLeftRight = BookMoveLeftRight.None;
                            // The row is placed: the books after it take no further step.
                            break;
                        }

                    }
                    else if (i == LevelNow - 1)//自身这一本的变化
                    {
                        //运动
                        transform.GetChild(i).Translate(Vector3.left * Time.deltaTime * moveSpeed);
                        //缩小
                        transform.GetChild(i).localScale -= Vector3.one * 0.5f * Time.deltaTime * moveSpeed;
                        // Child 3 is shown only on the centred book, so it is hidden as soon as
                        // the current book starts to leave.
                        transform.GetChild(i).GetChild(3).gameObject.SetActive(false);
                    }
                    else//后面的书本运动
                    {
                        //运动
                        transform.GetChild(i).Translate(Vector3.left * Time.deltaTime * moveSpeed);
                    }
                }
            }
        }
        else
        {
            // At the first book, a left move only clears its flag and the state.
            leftTrue = false;
            bookMoveLeftRight = BookMoveLeftRight.None;
        }

    }
    /// <summary>
    /// 书本向右移动的方法
    /// </summary>
    public void BookMoveRight()
    {
        // A right move needs a child at index LevelNow, the one after the centre. E.g. with 3
        // children and LevelNow 3, the test 3 >= 4 fails and the move is cancelled. Otherwise the
        // current book (index LevelNow-1) shrinks while the next one grows and slides toward the
        // centre.
        if (transform.childCount >= LevelNow + 1)
        {
            if (rightTrue)
            {
                for (int i = 0; i < transform.childCount; i++)
                {
                    //如果是前一本书
                    if (i == LevelNow - 1)
                    {
                        //运动
                        transform.GetChild(i).Translate(Vector3.right * Time.deltaTime * moveSpeed);
                        //缩小
                        transform.GetChild(i).localScale -= Vector3.one * 0.5f * Time.deltaTime * moveSpeed;
                        transform.GetChild(i).GetChild(3).gameObject.SetActive(false);
                    }
                    else if (i == LevelNow)//自身这一本的变化
                    {
                        //运动
                        transform.GetChild(i).Translate(Vector3.right * Time.deltaTime * moveSpeed);
                        //放大
                        transform.GetChild(i).localScale += Vector3.one * 0.5f * Time.deltaTime * moveSpeed;
                        // Same snap and layout as in BookMoveLeft, built around the next book.
                        if (Mathf.Abs(transform.GetChild(i).localPosition.x) <= 0.05f)
                        {
                            transform.GetChild(i).GetChild(3).gameObject.SetActive(true);
                            transform.GetChild(i).position = new Vector3(0, transform.GetChild(i).position.y, transform.GetChild(i).position.z);
                            transform.GetChild(i).localScale = new Vector3(3, 3, 3);
                            //中间的前一本进行运动
                            for (int j = i - 1; j >= 0; j--)
                            {
                                transform.GetChild(j).position = new Vector3((-2) * (i - j), transform.GetChild(j).position.y, transform.GetChild(j).position.z);
                                transform.GetChild(j).localScale = new Vector3(2, 2, 2);
                                transform.GetChild(j).GetChild(3).gameObject.SetActive(false);

                            }
                            //中间的后一本进行运动
                            for (int j = i + 1; j < transform.childCount; j++)
                            {
                                transform.GetChild(j).position = new Vector3(2 * (j - i), transform.GetChild(j).position.y, transform.GetChild(j).position.z);
                                transform.GetChild(j).localScale = new Vector3(2, 2, 2);
                                transform.GetChild(j).GetChild(3).gameObject.SetActive(false);
                            }
                            rightTrue = false;
                            // LevelNow grows by one to name the new centre.
                            LevelNow++;
                            bookMoveLeftRight = BookMoveLeftRight.None;
                            // The row is placed: the books after it take no further step.
                            break;
                        }
                    }
                    else//后面的书本运动
                    {
                        //运动
                        transform.GetChild(i).Translate(Vector3.right * Time.deltaTime * moveSpeed);
                    }
                }
            }

        }
        else
        {
            rightTrue = false;
            bookMoveLeftRight = BookMoveLeftRight.None;
        }

    }
}
