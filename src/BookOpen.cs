using UnityEngine;

/// <summary>
/// 书展开的类
/// </summary>
public class BookOpen : MonoBehaviour
{
    /// <summary>
    /// 遮罩物体
    /// </summary>
    public GameObject pan_Mask;
    /// <summary>
    /// 展开遮罩面板
    /// </summary>
    public void OpenMask()
    {
        // Nothing in this class hides the mask again.
        pan_Mask.SetActive(true);
    }
}
