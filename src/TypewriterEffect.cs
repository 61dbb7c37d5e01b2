using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 打字机文字效果
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
    //要显示的字
    string words;
    //计时器
    float timer;
    //每个字出现的时间
    public float charsPerSecond = 0.2f;
    //判断开始
    bool isActive = false;
    //当前字位置
    int currentPos = 0;
    //文本框
    Text myText;
    public PlayerControl playerControl;

    //图片物体
    public GameObject imageGO;
    public GameObject image2GO;

    // Start is called before the first frame update
    void Start()
    {
        // charsPerSecond is the delay in seconds before each next letter, clamped to at least 0.2.
        // At 0.2, a 10-letter text takes 2 seconds.
        timer = 0;
        //记录开始判断
        isActive = true;
        //设置一个最小的时间
        charsPerSecond = Mathf.Max(0.2f, charsPerSecond);
        //获取组件
        myText = GetComponent<Text>();
        //获取文本
        words = myText.text;
        //先把文本框清空
        myText.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        OnStartWriter();
    }

    /// <summary>
    /// 当出现特效的时候调用开始的方法
    /// </summary>
    public void StartEffect()
    {
        isActive = true;
    }

    /// <summary>
    /// 文字效果
    /// </summary>
    void OnStartWriter()
    {
        //判定如果可以
        if (isActive)
        {
            //计时
            timer += Time.deltaTime;
            //如果计时超过了默认时间
            if (timer >= charsPerSecond)
            {
                //归零
                timer = 0;
                //记录加1
                currentPos++;
                //显示以此记录之前的文字
                myText.text = words.Substring(0, currentPos);
                // OnFinish rewinds currentPos to 0, so StartEffect replays the text from the first
                // letter.
                if (currentPos >= words.Length)
                {
                    OnFinish();
                }
            }
        }
    }

    /// <summary>
    /// 完成打字机显示是调用
    /// </summary>
    void OnFinish()
    {
        if (currentPos == words.Length)
        {
            imageGO.SetActive(true);
            image2GO.SetActive(true);
        }


        //记录归零
        isActive = false;
        //归零
        timer = 0;
        //归零
        currentPos = 0;
        //替换文本
        myText.text = words;
    }

    /// <summary>
    /// Hides this text and its parent, then hands control back to playerControl.
    /// </summary>
    public void Hidden()
    {
        transform.gameObject.SetActive(false);
        transform.parent.gameObject.SetActive(false);
        playerControl.enabled = true;
    }

}
