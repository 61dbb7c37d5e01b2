/*
 * Spawns one decorative star per frame from a pool, at a random place and size with a random
 * sprite. It also takes a ripple from a second pool for each touch that began this frame. Both
 * pools are built in Awake under parentGO, and each star gets a reference to this component so
 * StarsControl can recycle it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StarsEffect : MonoBehaviour
{
    //产生星星特效的父物体
    public GameObject clickEffectsPoolGO;
    //实例化的特效
    public EffectPool effectPool;
    //实例化的方块
    public EffectPool squareEffectPool;
    //点击特效的预设体路径
    public GameObject prefabRippleEffect;
    //点击特效的生成区域
    public GameObject parentGO;
    //方块的预设体
    public GameObject squareGO;
    //动态生成的物体列表
    public List<GameObject> squareList;

    void Awake()
    {
        // The ripple pool is made with 5 and the star pool with 0, and both exist before the first
        // Update uses them.
        effectPool = new EffectPool(prefabRippleEffect, parentGO.transform, 5);
        squareEffectPool = new EffectPool(squareGO, parentGO.transform, 0);
        squareList = new List<GameObject>();
    }

    void CheckTap()
    {
        foreach (var touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                CreateNewRipple(touch.position);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        CreateNewSquare();
        CheckTap();
    }

    void CreateNewRipple(Vector2 pos)
    {
        float offsetX = Random.Range(-30, 30);
        float offsetY = Random.Range(-30, 30);
        Debug.Log("x" + offsetX);
        Debug.Log("y" + offsetY);
        GameObject newripple = effectPool.GetObject();
        //设置特效的位置 = 显示的是方块

        newripple.transform.position = new Vector2(pos.x, pos.y) + new Vector2(offsetX, offsetY);
        //测试用
        newripple.transform.position = pos;
    }

    /// <summary>
    /// 动态生成方块
    /// </summary>
    void CreateNewSquare()
    {
        // Random.Range with ints leaves out the upper bound: x is -450 to -201, y -170 to 19, size
        // 1 to 49, and the sprite index 0 to 3, naming UI/Effect/Stars1_00 to Stars1_03 in
        // Resources.
        float offsetX = Random.Range(-450, -200);
        float offsetY = Random.Range(-170, 20);
        GameObject newSquare = squareEffectPool.GetObject();
        //设置特效的位置 = 显示的是方块
        newSquare.transform.localPosition = new Vector2(offsetX, offsetY);
        //设置大小
        RectTransform rect = newSquare.transform as RectTransform;
        float size = Random.Range(1, 50);
        rect.sizeDelta = new Vector2(size, size);
        //随机一个数字
        int spriteIndex = Random.Range(0, 4);

        newSquare.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Effect/Stars1_0" + spriteIndex);
        // squareList holds each pooled star once; a recycled star drawn again is already in it.
        if (!squareList.Contains(newSquare))
            squareList.Add(newSquare);
        // This reference is how StarsControl.EndEffects finds the pool to return the star to.
        newSquare.GetComponent<StarsControl>().starsEffect = this;
    }
}
