/*
 * Switches the player's animator from walking to jumping when the layer-13 player enters this
 * trigger. The trigger's own tag picks the rule: plain JumpTrigger always fires, while the _left,
 * _right, _down and _top variants fire only when the player's lastDirection matches. A ledge can
 * therefore start a jump from one approach only.
 */
using UnityEngine;

public class JumpTrigger : MonoBehaviour
{

    /// <summary>
    /// Any earlier value is replaced with the entering player's PlayerControl before it is used.
    /// </summary>
    public PlayerControl pc;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //触发方向
    private void OnTriggerEnter(Collider other)
    {
        // The tag is read from this trigger, not from the entering collider, and an unlisted tag
        // does nothing.
        if (transform.tag == "JumpTrigger")
        {
            if (other.gameObject.layer == 13)
            {
                // The entering layer-13 object must carry PlayerControl with xiaonvhai assigned,
                // or the animator calls fail.
                pc = other.GetComponent<PlayerControl>();
                // Each parameter changes only when it differs, so entering again while already
                // jumping leaves the animator as it is.
                if (pc.xiaonvhai.GetBool("isWalk"))
                {
                    pc.xiaonvhai.SetBool("isWalk", false);
                }

                if (!pc.xiaonvhai.GetBool("isJump"))
                {
                    pc.xiaonvhai.SetBool("isJump", true);
                }
            }
        }
        else if (transform.tag == "JumpTrigger_left")
        {
            if (other.gameObject.layer == 13)
            {
                pc = other.GetComponent<PlayerControl>();

                // Arriving while moving in any other direction passes through without a jump.
                if (pc.lastDirection == Direction.left)
                {
                    if (pc.xiaonvhai.GetBool("isWalk"))
                    {
                        pc.xiaonvhai.SetBool("isWalk", false);
                    }

                    if (!pc.xiaonvhai.GetBool("isJump"))
                    {
                        pc.xiaonvhai.SetBool("isJump", true);
                    }
                }
            }
        }
        else if (transform.tag == "JumpTrigger_right")
        {
            if (other.gameObject.layer == 13)
            {
                pc = other.GetComponent<PlayerControl>();
                if (pc.lastDirection == Direction.right)
                {
                    if (pc.xiaonvhai.GetBool("isWalk"))
                    {
                        pc.xiaonvhai.SetBool("isWalk", false);
                    }

                    if (!pc.xiaonvhai.GetBool("isJump"))
                    {
                        pc.xiaonvhai.SetBool("isJump", true);
                    }
                }
            }
        }
        else if (transform.tag == "JumpTrigger_down")
        {
            if (other.gameObject.layer == 13)
            {
                pc = other.GetComponent<PlayerControl>();

                if (pc.lastDirection == Direction.down)
                {
                    if (pc.xiaonvhai.GetBool("isWalk"))
                    {
                        pc.xiaonvhai.SetBool("isWalk", false);
                    }

                    if (!pc.xiaonvhai.GetBool("isJump"))
                    {
                        pc.xiaonvhai.SetBool("isJump", true);
                    }
                }
            }
        }
        else if (transform.tag == "JumpTrigger_top")
        {
            if (other.gameObject.layer == 13)
            {

                pc = other.GetComponent<PlayerControl>();

                if (pc.lastDirection == Direction.top)
                {
                    if (pc.xiaonvhai.GetBool("isWalk"))
                    {
                        pc.xiaonvhai.SetBool("isWalk", false);
                    }

                    if (!pc.xiaonvhai.GetBool("isJump"))
                    {
                        pc.xiaonvhai.SetBool("isJump", true);
                    }
                }
            }
        }
    }

}
