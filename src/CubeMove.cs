using DG.Tweening;
using UnityEngine;

/// <summary>
/// Moves the cube back and forth along one local axis, chosen by selfVector3, between minHigh and
/// maxHigh.
/// </summary>
public class CubeMove : MonoBehaviour
{
    public float moveSpeed=0.01f;
    public float direction=1;
    public int timeCd;
    public Vector3 directionVector3;
    public Transform player;
    public PlayerControl playerControl;
    public float maxHigh;
    public float minHigh;
    int sign = 1;
    public SelfVector3 selfVector3;
    // Start is called before the first frame update
    void Start()
    {
        playerControl= player.GetComponent<PlayerControl>();
    }

    // Update is called once per frame
    void Update()
    {
        // The cube moves only in the internal state. In any other state it stops where it is and
        // later resumes from there.
        if (playerControl.playerState == PlayerState.ps_internal)
        {

            switch (selfVector3)
            {
                case SelfVector3.X:
                    // sign is the travel direction, starting at 1. The bounds are checked only
                    // before each step, so a step can overshoot a bound by up to moveSpeed *
                    // deltaTime before reversing. With moveSpeed 2 at 60 fps that is about 0.033.
                    if (transform.localPosition.x <= minHigh)
                    {
                        sign = 1;

                    }
                    // If minHigh is greater than or equal to maxHigh, both checks can pass and
                    // this later one wins, leaving sign at -1.
                    if (transform.localPosition.x >= maxHigh)
                    {
                        sign = -1;
                    }
                    // direction scales every step, together with sign.
                    transform.localPosition = new Vector3(transform.localPosition.x + moveSpeed * Time.deltaTime * direction*sign, transform.localPosition.y, transform.localPosition.z);
                    break;
                case SelfVector3.Y:
                    if (transform.localPosition.y <= minHigh)
                    {
                        sign = 1;

                    }
                    if (transform.localPosition.y >= maxHigh)
                    {
                        sign = -1;
                    }
                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + moveSpeed * Time.deltaTime * direction *sign, transform.localPosition.z);
                    break;
                case SelfVector3.Z:
                    if (transform.localPosition.z <= minHigh)
                    {
                        sign = 1;

                    }
                    if (transform.localPosition.z >= maxHigh)
                    {
                        sign = -1;
                    }
                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + moveSpeed * Time.deltaTime * direction*sign);
                    break;
            }
        }
    }
    public enum SelfVector3
    {
        X,
        Y,
        Z,
    }
}
