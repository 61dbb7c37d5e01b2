/*
 * Runs the same two-chain door pattern as the top entrance, with the frame moving along local z
 * and the player entering from the backward side. Setting IsTerminus starts the opening chain: the
 * frame slides to z 3.17, the door slides out, and the frame turns toward Euler(0, 0, 90). The
 * chain then releases the player and enables FallTrigger_Backward's collider. Setting IsTerminus_2
 * starts the entry chain. It steps the player forward, closes the door, and carries the player
 * with the frame back to z 0. It then places the player in the room, switches wall effects for the
 * left and backward sides, and lowers the player with gravity.
 */
using UnityEngine;
using DG.Tweening;
using QFX.MFX;

public class Terminus_Fall_Backward : MonoBehaviour {

    public Transform door;
    public Transform doorGear;
    public Transform doorFrame;
    public Transform doorGearFrame;

    public Transform FallTrigger_Backward;


    public MyCamera myCamera;

    /// <summary>
    /// Holds the player's parent from before it is attached to the frame, so the parent can be
    /// restored once the slide ends.
    /// </summary>
    public Transform playerP;

    //进门后左转
    public GameObject JumpTrigger_Management_Internal_top;
    public GameObject JumpTrigger_Management_Internal_top_1;
    public GameObject JumpTrigger_Management_Internal_left;
    public GameObject JumpTrigger_Management_Internal_backward;


    public bool IsTerminus = false;
    public PlayerControl playerControl;

    Vector3 doorV3;
    Vector3 doorFrameV3;


    public float moveSpeed = 1;
    public int rotateSpeed = 1;
    //L
    bool IsTerminus_1 = false;
    bool IsTerminus_1_1 = false;
    //input room
    public bool IsTerminus_2 = false;
    bool IsTerminus_2_1 = false;
    bool IsTerminus_3 = false;
    bool IsTerminus_4 = false;

    Vector3 doorV3_1;
    Vector3 doorFrameV3_1;
    Vector3 localScale_10 = new Vector3(10, 10, 10);

    enum SelfAxis
    {
        X,
        Y,
        Z
    }

    // Use this for initialization
    void Start () {
        doorV3 = new Vector3(door.localPosition.x, door.localPosition.y, -0.317f);
        // Unlike the top entrance, both targets change only z: 3.17 when opening and 0 when
        // closing. The frame's x and y stay as they were in the scene.
        doorFrameV3 = new Vector3(doorFrame.localPosition.x, doorFrame.localPosition.y, 3.17f);

        doorV3_1 = new Vector3(door.localPosition.x, door.localPosition.y, 0);
        doorFrameV3_1 = new Vector3(doorFrame.localPosition.x, doorFrame.localPosition.y, 0);
    }
	
	// Update is called once per frame
	void Update () {
        //Start
        if (IsTerminus==true)
        {
            GrowGameObject(doorFrame, doorFrameV3, moveSpeed);
            doorFrame.localScale = localScale_10;
            // The stage ends within 0.1 of z 3.17. The scale is set every frame before this check,
            // so it is already in place when the stage hands over.
            if (Mathf.Abs(doorFrame.localPosition.z - 3.17f) < 0.1f)
            {                
                doorFrame.localPosition = doorFrameV3;
                IsTerminus_1 = true;
                IsTerminus = false;
            }
        }
        if (IsTerminus_1==true)
        {
            RotateAxisOfSelf(SelfAxis.Y, rotateSpeed);
            GrowGameObject(door, doorV3, moveSpeed);
            // The door uses a finer 0.01 tolerance around z -0.317 before snapping and handing
            // over to the frame's turn.
            if (Mathf.Abs(door.localPosition.z + 0.317f) < 0.01f)
            {
                door.localPosition = doorV3;                
                IsTerminus_1 = false;
                IsTerminus_1_1 = true;
            }
        }
        if (IsTerminus_1_1==true)
        {
            RotateAxisOfSelf(SelfAxis.Y, rotateSpeed);
            playerControl.music.volume = Mathf.Lerp(playerControl.music.volume, 0, 0.01f);
            // Here localRotation is set from a 0.02 Quaternion.Lerp toward Euler(0, 0, 90), so
            // each frame covers 2% of the remaining turn. While turning, this object keeps
            // rotating and the music fades by 1% per frame.
            doorFrame.localRotation = Quaternion.Lerp(Quaternion.Euler(doorFrame.localEulerAngles.x, doorFrame.localEulerAngles.y, doorFrame.localEulerAngles.z), Quaternion.Euler(0, 0, 90), 0.02f);
            Debug.Log(doorFrame.localEulerAngles);

            // The turn is judged on the local z angle, ending within one degree of 90. It then
            // snaps, stops the music, releases the player and turns on FallTrigger_Backward's
            // MeshCollider.
            if (Mathf.Abs(doorFrame.localEulerAngles.z - 90) <= 1f)
            {
                //完成
                playerControl.music.Stop();
                //停止转动，设置为原来的值
                doorFrame.localRotation = Quaternion.Euler(0, 0, 90);

                playerControl.PlayerStateSuspended = false;

                IsTerminus_1_1 = false;
                FallTrigger_Backward.GetComponent<MeshCollider>().enabled = true;
            }
        }
        if (IsTerminus_2==true)
        {
            Debug.Log("IsTerminus_2");
            playerControl.PlayerStateSuspended = true;
            // Issued once: IsTerminus_2 is cleared as the move starts; the step forward here is
            // 0.2.
            IsTerminus_2 = false;
            // The callback clears the isWalk animator bool and sets IsTerminus_2_1, which makes
            // the door start closing.
            playerControl.transform.DOMove(playerControl.transform.position + playerControl.transform.forward * 0.2f, 0.5f).OnComplete(()=> {
                Debug.Log(" IsTerminus_2 = false");
                playerControl.xiaonvhai.SetBool("isWalk", false);
                IsTerminus_2_1 = true;
            });
        }
        if (IsTerminus_2_1==true)
        {
            RotateAxisOfSelf(SelfAxis.Y, -1 * rotateSpeed);
            GrowGameObject(door, doorV3_1, moveSpeed);
            if (Mathf.Abs(door.localPosition.z -0)<0.01f)
            {
                door.localPosition = doorV3_1;
                IsTerminus_2_1 = false;
                //缩小门框的时候要带着角色缩小，不然无法进到房间
                playerP = playerControl.transform.parent;
                playerControl.transform.parent = doorFrame;

                IsTerminus_3 = true;
            }
        }
        if (IsTerminus_3)
        {
            GrowGameObject(doorFrame, doorFrameV3_1, moveSpeed);
            playerControl.music.volume = Mathf.Lerp(playerControl.music.volume, 0, 0.01f);
            // Arrival is tested on z alone, with a 0.1 tolerance. The frame snaps, the music
            // stops, and myCamera.isOn is cleared before the decline stage starts.
            if (Mathf.Abs(doorFrame.localPosition.z - 0) < 0.1f)
            {
                playerControl.music.Stop();
                doorFrame.localPosition = doorFrameV3_1;
                IsTerminus_3 = false;
                myCamera.isOn = false;
                IsTerminus_4 = true;
                playerControl.transform.parent = playerP;
                playerControl.playerState = PlayerState.ps_internal;
                // The player is moved back to its saved parent first, so this local position,
                // (8.67, 7.59, 11.1), is relative to that parent rather than to the frame.
                playerControl.transform.localPosition = new Vector3(8.67f, 7.59f, 11.1f);
                Debug.Log("2222");
                //取消阴影
                foreach (var item in playerControl.wall_Backward)
                {
                    // The backward and left walls, instead of the top and front ones, go through
                    // ChangeShade with 0 and 10.
                    playerControl.ChangeShade(item, 0, 10);
                }
                //取消阴影
                foreach (var item in playerControl.wall_Left)
                {
                    playerControl.ChangeShade(item, 0, 10);
                }


                // Of the six box groups, only left and backward get their MfxController enabled,
                // the reverse pairing of the top entrance. Every item must carry an MfxController
                // for these assignments to succeed.
                foreach (var item in playerControl.wall_box_top)
                {
                    item.GetComponent<MfxController>().enabled = false;
                }
                foreach (var item in playerControl.wall_box_left)
                {
                    item.GetComponent<MfxController>().enabled = true;
                }
                foreach (var item in playerControl.wall_box_forward)
                {
                    item.GetComponent<MfxController>().enabled = false;
                }
                foreach (var item in playerControl.wall_box_backward)
                {
                    item.GetComponent<MfxController>().enabled = true;
                }
                foreach (var item in playerControl.wall_box_down)
                {
                    item.GetComponent<MfxController>().enabled = false;
                }
                foreach (var item in playerControl.wall_box_right)
                {
                    item.GetComponent<MfxController>().enabled = false;
                }
            }
        }
        if (IsTerminus_4)
        {
            Debug.Log("1111");
            // The player is eased from (8.67, 7.59, 11.1) toward (8.67, 7.39, 9.1), so z has 2.0
            // to cover. The test uses z alone and ends once the gap is 0.6 or less, for example at
            // z 9.7.
            playerControl.GrowGameObjectLocal(playerControl.transform, new Vector3(8.67f, 7.39f, 9.1f), playerControl.PlayerDeclineSpeed);
            if (Mathf.Abs(playerControl.transform.localPosition.z - 9.1f) <= 0.6f)
            {
                // On arrival, the player snaps and is set to fall under gravity with its collider
                // on. It leaves the decline state, and the frame takes the (10, 10, 4) scale.
                playerControl.transform.localPosition = new Vector3(8.67f, 7.39f, 9.1f);
                playerControl.PlayerRigidbody.useGravity = true;
                playerControl.direction = Direction.fall;
                playerControl.transform.GetComponent<BoxCollider>().enabled = true;
                playerControl.DeclineState = false;                
                playerControl.playerDeclineState = PlayerDeclineState.None;
                doorFrame.localScale = new Vector3(10, 10, 4);

                // Only the backward jump trigger is left active. Both top triggers and the left
                // trigger are hidden before the player is released.
                JumpTrigger_Management_Internal_top.SetActive(false);
                JumpTrigger_Management_Internal_top_1.SetActive(false);
                JumpTrigger_Management_Internal_left.SetActive(false);
                JumpTrigger_Management_Internal_backward.SetActive(true);

                IsTerminus_4 = false;
                playerControl.PlayerStateSuspended = false;
            }
        }       
    }

    /// <summary>
    /// 按速率将物体的局部坐标插值到目标位置
    /// </summary>
    /// <param name="t"></param>
    /// <param name="target"></param>
    /// <param name="moveSpeed"></param>
    public void GrowGameObject(Transform t, Vector3 target, float moveSpeed)
    {
        //应该使用localPosition只考虑设置物体相对于父物体的坐标。

        t.localPosition = Vector3.Lerp(t.localPosition, target, Time.deltaTime * moveSpeed);

    }

    /// <summary>
    /// 绕自身 轴 旋转
    /// </summary>
    /// <param name="selfAxis"></param>
    /// <param name="speed"></param>
    private void RotateAxisOfSelf(SelfAxis selfAxis, int speed = 2)
    {
        // Each frame this turns this object's own transform by deltaTime * speed degrees about the
        // chosen local axis. With speed 1 at 60 fps that is one degree per second, and a negative
        // speed reverses the turn.
        switch (selfAxis)
        {
            case SelfAxis.X:
                this.transform.Rotate(new Vector3(1 * Time.deltaTime * speed, 0, 0));
                break;
            case SelfAxis.Y:
                this.transform.Rotate(new Vector3(0, 1 * Time.deltaTime * speed, 0));
                break;
            case SelfAxis.Z:
                this.transform.Rotate(new Vector3(0, 0, 1 * Time.deltaTime * speed));
                break;
            default:
                this.transform.Rotate(new Vector3(1 * Time.deltaTime * speed, 0, 0));
                break;
        }
    }
}
