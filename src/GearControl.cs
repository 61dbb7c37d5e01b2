/*
 * Spins this object around one of its own local axes while isOpen is set, at speed degrees per
 * second.
 */
using UnityEngine;

public class GearControl : MonoBehaviour
{
    //选择齿轮自转的方向（x，y，z）
    public enum SelfAxis { X, Y, Z }
    public SelfAxis selfAxis = SelfAxis.X;
    //true代表上电，false代表没上电，控制齿轮转动
    public bool isOpen = false;
    public float cd = 2;
    //速度
    public int speed = 2;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isOpen)
        {
            RotateAxisOfSelf(selfAxis, speed);
        }
    }

    ///绕物体自身某条轴作旋转
    private void RotateAxisOfSelf(SelfAxis selfAxis, int speed = 2)
    {
        // transform.Rotate works in local space by default, and the angle is Time.deltaTime *
        // speed; speed 2 at 50 frames per second turns 0.04° per frame, so a full turn takes 180
        // s.
        switch (selfAxis)
        {
            case SelfAxis.X:
                transform.Rotate(new Vector3(1, 0, 0) * Time.deltaTime * speed);
                break;
            case SelfAxis.Y:
                transform.Rotate(new Vector3(0, 1, 0) * Time.deltaTime * speed);
                break;
            case SelfAxis.Z:
                transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * speed);
                break;
            default:
                transform.Rotate(new Vector3(1, 0, 0) * Time.deltaTime * speed);
                break;
        }
    }
}
