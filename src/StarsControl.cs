/*
 * Hands its own object back to the square pool of the assigned StarsEffect.
 */
using UnityEngine;

public class StarsControl : MonoBehaviour
{
    public StarsEffect starsEffect;

    /// <summary>
    /// 移除已经渲染的动画物体
    /// </summary>
    public void EndEffects()
    {
        starsEffect.squareEffectPool.Recycle(transform.gameObject);
    }


}
