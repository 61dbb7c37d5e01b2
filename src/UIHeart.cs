/*
 * Flies this 3D object to tagget's world position over the given time with DOTween, then sets
 * uiTarget's image to a map-fragment icon and destroys itself. PingTuMove starts the flight with a
 * 1 s duration.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIHeart : MonoBehaviour
{
    public Transform uiTarget;//UI块
    public Camera camera3D;//3D摄像机
    public Camera camera2D;//2D摄像机
    public Transform tagget;
    void _3DMoveTo2DUI(float distance, float time)
    {
        Debug.Log("11111");

        transform.DOMove(tagget.position, time).OnComplete(Yincang);
    }

    private void Yincang()
    {
        Texture2D texture = Resources.Load("UI/Pan_game/icon_MapFragments_02", typeof(Texture2D)) as Texture2D;
        // The sprite's pivot is its bottom-left corner, and the texture must load from Resources
        // or reading its width throws.
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
        uiTarget.GetComponent<Image>().sprite = sprite;

        Destroy(transform.gameObject);
    }

    public void PingTuMove()
    {
        _3DMoveTo2DUI(6f, 1f);
    }


    // Start is called before the first frame update
    void Start()
    {

    }
}
