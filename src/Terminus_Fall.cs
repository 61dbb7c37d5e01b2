/*
 * Runs two door chains for entering a room, each one a series of boolean flags checked every
 * frame, where each stage eases toward a target and snaps on arrival. Setting IsTerminus starts
 * the opening chain: the frame rises to local y 3.17, the door slides out, and the frame turns.
 * The opening chain then ends by releasing the player and enabling FallTrigger_Top's collider.
 * Setting the public IsTerminus_2 starts the entry chain. That chain steps the player forward and
 * closes the door, then carries the player with the frame as it slides back. Finally it switches
 * wall effects and lowers the player into the room with gravity.
 */
using UnityEngine;
using DG.Tweening;
using QFX.MFX;

public class Terminus_Fall : MonoBehaviour {
    public Transform door;    
    public Transform doorGear;
    public Transform doorFrame;
    public Transform doorGearFrame;
    public Transform FallTrigger_Top;
    public PlayerControl playerControl;

    //进门后左转
    public GameObject JumpTrigger_Management_Internal_top;
    public GameObject JumpTrigger_Management_Internal_top_1;
    public GameObject JumpTrigger_Management_Internal_left;
    public GameObject JumpTrigger_Management_Internal_backward;

    public MyCamera myCamera;

    /// <summary>
    /// Holds the player's parent from before it is attached to the frame, so that it can be
    /// restored.
    /// </summary>
    public Transform playerP;

    public bool IsTerminus = false;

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
        // The opening target moves the frame to local y 3.17 and the closing target returns it to
        // y 0. Both keep the x and z it had in the scene.
        doorFrameV3 = new Vector3(doorFrame.localPosition.x, 3.17f, doorFrame.localPosition.z);

        doorV3_1 = new Vector3(door.localPosition.x, door.localPosition.y, 0);
        doorFrameV3_1 = new Vector3(doorFrame.localPosition.x, 0, doorFrame.localPosition.z);
    }
	
	// Update is called once per frame
	void Update () {
        //Start
        if (IsTerminus==true)
        {

            doorFrame.localScale = localScale_10;
            GrowGameObject(doorFrame, doorFrameV3, moveSpeed);
            // The lerp never reaches 3.17 exactly, so the stage ends within 0.1 and snaps.
            if (Mathf.Abs(doorFrame.localPosition.y - 3.17f) < 0.1f)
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
            // Quaternion.Lerp with a fixed 0.02 factor starts from the frame's current local
            // angles and aims at Euler(-90, 0, -90). Each frame covers 2% of the remaining turn,
            // so the turn is finished only by the one-degree check below.
            doorFrame.rotation = Quaternion.Lerp(Quaternion.Euler(doorFrame.localEulerAngles.x, doorFrame.localEulerAngles.y, doorFrame.localEulerAngles.z), Quaternion.Euler(-90, 0, -90), 0.02f);
            // Within one degree of 270 on the local y angle, the rotation snaps, the player is
            // released, and FallTrigger_Top's MeshCollider is turned on, which ends the opening
            // chain.
            if (Mathf.Abs(doorFrame.localEulerAngles.y - 270) <= 1f)
            {
                //完成
                playerControl.music.Stop();
                //停止转动，设置为原来的值
                doorFrame.rotation = Quaternion.Euler(-90, 0, -90);

                playerControl.PlayerStateSuspended = false;
                IsTerminus_1_1 = false;
                FallTrigger_Top.GetComponent<MeshCollider>().enabled = true;
            }
        }
        if (IsTerminus_2==true)
        {
            // The player stays suspended from here until stage 4 releases it.
            playerControl.PlayerStateSuspended = true;
            // IsTerminus_2 is cleared as the 0.5 s move starts, so the player steps 0.3 ahead once;
            // its OnComplete starts the next stage.
            IsTerminus_2 = false;
            playerControl.transform.DOMove(playerControl.transform.position + playerControl.transform.forward * 0.3f, 0.5f).OnComplete(() => {
                IsTerminus_2_1 = true;
                // The callback also clears the isWalk animator bool and turns myCamera.isOn on. It
                // is turned off again when the frame finishes sliding in stage 3.
                playerControl.xiaonvhai.SetBool("isWalk", false);
                myCamera.isOn = true;
            });                                   
        }
        if (IsTerminus_2_1 == true)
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
        if (IsTerminus_3==true)
        {
            playerControl.music.volume = Mathf.Lerp(playerControl.music.volume, 0, 0.01f);
            GrowGameObject(doorFrame, doorFrameV3_1, moveSpeed);
            // Arrival is tested on y alone, with a 0.1 tolerance. The music stops and the player
            // goes back to its saved parent before its state becomes ps_internal.
            if (Mathf.Abs(doorFrame.localPosition.y - 0f) < 0.1f)
            {
                playerControl.music.Stop();
                doorFrame.localPosition = doorFrameV3_1;
                IsTerminus_3 = false;
                IsTerminus_4 = true;
                myCamera.isOn = false;
                playerControl.transform.parent = playerP;
                playerControl.playerState =  PlayerState.ps_internal;


                //取消阴影
                foreach (var item in playerControl.wall_Top)
                {
                    // Each top wall and each front wall goes through ChangeShade with the same
                    // arguments, 0 and 10.
                    playerControl.ChangeShade(item, 0, 10);
                }
                //取消阴影   
                foreach (var item in playerControl.wall_Front)
                {
                    playerControl.ChangeShade(item, 0, 10);
                }


                // Of the six box groups, top and forward get their MfxController enabled, and
                // left, backward, down and right get it disabled. Every item must carry an
                // MfxController for these assignments to succeed.
                foreach (var item in playerControl.wall_box_top)
                {
                    item.GetComponent<MfxController>().enabled = true;
                }
                foreach (var item in playerControl.wall_box_left)
                {
                    item.GetComponent<MfxController>().enabled = false;
                }
                foreach (var item in playerControl.wall_box_forward)
                {
                    item.GetComponent<MfxController>().enabled = true;
                }
                foreach (var item in playerControl.wall_box_backward)
                {
                    item.GetComponent<MfxController>().enabled = false;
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
        //修改角色的y.的position慢慢下沉。
        if (IsTerminus_4)
        {   
            // The player is eased toward local (10, 10.3, 10) at PlayerDeclineSpeed. Only y is
            // tested, with a loose 0.6 tolerance, so a y of 10.85 would already pass and snap.
            playerControl.GrowGameObjectLocal(playerControl.transform, new Vector3(10, 10.3f, 10), playerControl.PlayerDeclineSpeed);
            if (Mathf.Abs(playerControl.transform.localPosition.y - 10.3f) <= 0.6f)
            {
                // On arrival, the player snaps and is set to fall under gravity with its collider
                // on. It leaves the decline state, and the frame takes the (10, 10, 4) scale.
                playerControl.transform.localPosition = new Vector3(10, 10.3f, 10);
                playerControl.direction = Direction.fall;
                playerControl.PlayerRigidbody.useGravity = true;
                playerControl.transform.GetComponent<BoxCollider>().enabled = true;
                playerControl.DeclineState = false;
                playerControl.playerDeclineState = PlayerDeclineState.None;
                IsTerminus_4 = false;
                doorFrame.localScale = new Vector3(10, 10, 4);

                //进门后左转气泡
                JumpTrigger_Management_Internal_top .SetActive(true);
                JumpTrigger_Management_Internal_top_1.SetActive(true);
                JumpTrigger_Management_Internal_left.SetActive(false);
                JumpTrigger_Management_Internal_backward.SetActive(false);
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
    /// Hides the first child only for a transform tagged RotarySwitch. Transforms with any other
    /// tag are left unchanged.
    /// </summary>
    public void EffectHidden(Transform t)
    {
        if (t.tag== "RotarySwitch")
        {
            t.GetChild(0).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 绕自身 轴 旋转
    /// </summary>
    /// <param name="selfAxis"></param>
    /// <param name="speed"></param>
    private void RotateAxisOfSelf(SelfAxis selfAxis, int speed=2)
    {
        // Each frame this turns this object's own transform, not the door, by deltaTime * speed
        // degrees about the chosen local axis. A negative speed reverses the turn.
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
