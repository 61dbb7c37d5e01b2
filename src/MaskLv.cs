using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 遮罩上关卡的类
/// </summary>
public class MaskLv : MonoBehaviour
{
    //获取点击到的物体
    public string buttonName;

    // Start is called before the first frame update
    void Start()
    {

    }
    /// <summary>
    /// 选择关卡的方法
    /// </summary>
    public void Lv1()
    {
        // Loads the scene named after the pressed star button.
        SceneManager.LoadScene(buttonName);
    }


    // Update is called once per frame
    void Update()
    {

    }
}
