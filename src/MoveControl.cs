/*
 * Moves a character from joystick callbacks. OnJoystickMove faces the stronger input axis, steps
 * forward and sets isWalk, while OnJoystickMoveEnd sets isIdle and clears isWalk. Start must fetch
 * the Animator before either runs.
 */
using UnityEngine;

public class MoveControl : MonoBehaviour
{
    public float speed = 4;
    public Animator xiaonvhai;
    void Start()
    {
        xiaonvhai = transform.GetComponent<Animator>();       
    }

    void Update()
    {        
        
    }
    public void OnJoystickMoveEnd()
    {
        if(!xiaonvhai.GetBool("isIdle"))
        {
            xiaonvhai.SetBool("isIdle", true);
        }
        if (xiaonvhai.GetBool("isWalk"))
        {
            xiaonvhai.SetBool("isWalk", false);
        }
    }

    public void OnJoystickMove(Vector2 vector2)
    {
        float h = vector2.x;
        float v = vector2.y;
        //玩家移动时 方向键朝向保持玩家朝向     
        
        if(h!=0|| v != 0)
        {
            // Ties favour x, so (0.5, 0.5) faces along x and (0.2, 0.7) faces along z.
            if(Mathf.Abs(h)>=Mathf.Abs(v))
            {
                transform.LookAt(new Vector3(transform.position.x + h, transform.position.y, transform.position.z));
            }
            if (Mathf.Abs(h) < Mathf.Abs(v))
            {
                transform.LookAt(new Vector3(transform.position.x , transform.position.y, transform.position.z + v));
            }                       
            // Local-space forward follows the facing just set, moving speed units per second.
            transform.Translate(Vector3.forward * Time.deltaTime * speed);
            if(!xiaonvhai.GetBool("isWalk"))
            {
                xiaonvhai.SetBool("isWalk", true);
            }                       
        }       
    }
}
