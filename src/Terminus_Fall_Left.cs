/*
 * Runs a scripted door-and-fall sequence as a chain of bool stages polled in Update. In the first
 * half the door frame slides out, this object turns on its Y axis while the door slides, and then
 * the fall trigger's collider is enabled. A second entry, IsTerminus_2, nudges the player forward
 * and reverses the door, carries the player back on the frame, switches player and walls to the
 * internal state, and lowers the player with gravity restored. Each stage snaps its target, clears
 * its own flag and sets the next, so a later block can start in the same frame.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

//终章_坠落
public class Terminus_Fall_Left : MonoBehaviour
{
    /// <summary>
    /// Entry flag for the first half; nothing in this class sets it true, and stage one clears it
    /// once the frame arrives.
    /// </summary>
    public bool IsTerminus = false;
    public float moveSpeed = 1f;
    public int rotateSpeed = 1;
    /// <summary>
    /// Private stages, set only by the stage before them in the order 1, 1_1, then after
    /// IsTerminus_2: 2_1, 3, 4.
    /// </summary>
    bool IsTerminus_1 = false;
    bool IsTerminus_1_1 = false;

    /// <summary>
    /// Second entry point; like IsTerminus, it is set only from outside this class.
    /// </summary>
    public bool IsTerminus_2 = false;
    bool IsTerminus_2_1 = false;
    bool IsTerminus_3 = false;
    bool IsTerminus_4 = false;

    public Transform door;
    public Transform doorGear;

    public Transform doorFrame;
    public Transform doorGearFrame;

    /// <summary>
    /// Its MeshCollider is enabled once the door is open, and this class never disables it again.
    /// </summary>
    public Transform FallTrigger_Left;

    enum SelfAxis 
    {
        X,Y,Z
    }
    /// <summary>
    /// Public, but overwritten with the player's parent just before the player is parented to
    /// doorFrame, then used to restore that parent.
    /// </summary>
    public Transform playerP;

    /// <summary>
    /// Built in Start from the positions at that moment, replacing only the moving axis: the plain
    /// pair are the outward targets, the _1 pair put that axis at 0 for the way back.
    /// </summary>
    private Vector3 doorV3;
    private Vector3 doorFrameV3;
    private Vector3 doorV3_1;
    private Vector3 doorFrameV3_1;
    private void Start()
    {
        doorV3 = new Vector3(door.localPosition.x, door.localPosition.y, -0.317f);
        doorFrameV3 = new Vector3(-3.17f, doorFrame.localPosition.y, doorFrame.localPosition.z);

        doorV3_1 = new Vector3(door.localPosition.x, door.localPosition.y, 0);
        doorFrameV3_1 = new Vector3(0, doorFrame.localPosition.y, doorFrame.localPosition.z);
    }
    Vector3 localScale_10 = new Vector3(10, 10, 10);
    public GameObject JumpTrigger_Management_Internal_top;
    public GameObject JumpTrigger_Management_Internal_top_1;
    public GameObject JumpTrigger_Management_Internal_left;
    public GameObject JumpTrigger_Management_Internal_backward;


    public MyCamera myCamera;
    public PlayerControl playerControl;
    private void Update()
    {
        // GrowGameObject only approaches its target, so each stage tests a tolerance and then
        // snaps the exact value.
        if (IsTerminus)
        {
            doorFrame.localScale = localScale_10;
            GrowGameObject(doorFrame, doorFrameV3, moveSpeed);
            if (Mathf.Abs(doorFrame.localPosition.x - doorFrameV3.x) < 0.1f)
            {
                doorFrame.localPosition = doorFrameV3;
                IsTerminus_1 = true;
                IsTerminus = false;
            }
        }
        if (IsTerminus_1)
        {
            // Removes 1% of the current volume per frame, so the fade depends on frame rate: from
            // 1 it is about 0.37 after 100 frames; Stop ends it at whatever level.
            playerControl.music.volume = Mathf.Lerp(playerControl.music.volume, 0f, 0.01f);
            // Turns this component's own transform, not the door, at rotateSpeed degrees per
            // second while the door moves.
            RotateAxisOfSelf(SelfAxis.Y, rotateSpeed);
            GrowGameObject(door, doorV3, moveSpeed);
            if (Mathf.Abs(door.localPosition.z - doorV3.z) < 0.01f)
            {
                playerControl.music.Stop();
                door.localPosition = doorV3;
                IsTerminus_1 = false;
                IsTerminus_1_1 = true;
            }
        }
        // Lasts one frame: releases the player and arms the fall trigger.
        if (IsTerminus_1_1)
        {
            playerControl.PlayerStateSuspended = false;
            IsTerminus_1_1 = false;
            FallTrigger_Left.GetComponent<MeshCollider>().enabled = true;
        }
        // The flag is cleared as the 0.5 s tween starts, so one DOMove moves the player half a
        // unit forward; its OnComplete starts the next stage.
        if (IsTerminus_2)
        {
            // The player stays suspended through the whole return until the last stage releases
            // it.
            playerControl.PlayerStateSuspended = true;
            IsTerminus_2 = false;
            //将玩家向前挪动
            playerControl.transform.DOMove(playerControl.transform.position + playerControl.transform.forward * 0.5f, 0.5f).OnComplete(() =>
            {
                playerControl.xiaonvhai.SetBool("isWalk", false);
                IsTerminus_2_1 = true;
            });
        }
        if (IsTerminus_2_1)
        {
            RotateAxisOfSelf(SelfAxis.Y, -1 * rotateSpeed);
            GrowGameObject(door, doorV3_1, moveSpeed);
            if (Mathf.Abs(door.localPosition.z - doorV3_1.z) < 0.01f)
            {
                door.localPosition = doorV3_1;
                IsTerminus_2_1 = false;

                // Reparenting makes the player ride along while doorFrame slides back in stage 3.
                playerP = playerControl.transform.parent;
                playerControl.transform.parent = doorFrame;
                IsTerminus_3 = true;
            }
        }
        if (IsTerminus_3)
        {
            playerControl.music.volume = Mathf.Lerp(playerControl.music.volume, 0f, 0.01f);
            GrowGameObject(doorFrame, doorFrameV3_1, moveSpeed);
            if (Mathf.Abs(doorFrame.localPosition.x - doorFrameV3_1.x) < 0.1f)
            {
                playerControl.music.Stop();
                doorFrame.localPosition = doorFrameV3_1;
                IsTerminus_3 = false;
                IsTerminus_4 = true;

                //关闭相机跟随
                myCamera.isOn = false;
                playerControl.transform.parent = playerP;

                // Left and front walls get ChangeShade(…,0,10); box effect controllers end up
                // enabled only on the left and forward faces.
                playerControl.playerState = PlayerState.ps_internal;
                for (int i = 0; i < playerControl.wall_Left.Count; i++)
                {
                    playerControl.ChangeShade(playerControl.wall_Left[i], 0, 10);
                }
                for (int i = 0; i < playerControl.wall_Front.Count; i++)
                {
                    playerControl.ChangeShade(playerControl.wall_Front[i], 0, 10);
                }
                for (int i = 0; i < playerControl.wall_box_top.Count; i++)
                {
                    playerControl.wall_box_top[i].GetComponent<QFX.MFX.MfxController>().enabled = false;
                }
                for (int i = 0; i < playerControl.wall_box_left.Count; i++)
                {
                    playerControl.wall_box_left[i].GetComponent<QFX.MFX.MfxController>().enabled = true;
                }
                for (int i = 0; i < playerControl.wall_box_forward.Count; i++)
                {
                    playerControl.wall_box_forward[i].GetComponent<QFX.MFX.MfxController>().enabled = true;
                }
                for (int i = 0; i < playerControl.wall_box_down.Count; i++)
                {
                    playerControl.wall_box_down[i].GetComponent<QFX.MFX.MfxController>().enabled = false;
                }
                for (int i = 0; i < playerControl.wall_box_right.Count; i++)
                {
                    playerControl.wall_box_right[i].GetComponent<QFX.MFX.MfxController>().enabled = false;
                }
                for (int i = 0; i < playerControl.wall_box_backward.Count; i++)
                {
                    playerControl.wall_box_backward[i].GetComponent<QFX.MFX.MfxController>().enabled = false;
                }
            }
        }

        if (IsTerminus_4){
            // Lowers the player toward (-10,-10.5,10) using PlayerControl's own method and speed;
            // within 0.6 of x -10 it is snapped to y -9.7, not the target y, and physics and
            // movement are handed back.
            playerControl.GrowGameObjectLocal(playerControl.transform,new Vector3(-10,-10.5f,10),playerControl.PlayerDeclineSpeed);
            if (Mathf.Abs(playerControl.transform.localPosition.x - -10) <= 0.6f){
                playerControl.transform.localPosition = new Vector3(-10,-9.7f,10);
                playerControl.PlayerRigidbody.useGravity = true;
                playerControl.direction = Direction.fall;

                playerControl.transform.GetComponent<BoxCollider>().enabled = true;
                playerControl.DeclineState = false;
                playerControl.playerDeclineState = PlayerDeclineState.None;
                IsTerminus_4 = false;

                // Of the four jump-trigger groups only the left one is left active.
                JumpTrigger_Management_Internal_top.SetActive(false);
                JumpTrigger_Management_Internal_top_1.SetActive(false);
                JumpTrigger_Management_Internal_left.SetActive(true);
                JumpTrigger_Management_Internal_backward.SetActive(false);

                doorFrame.localScale = new Vector3(10,10,4);
                playerControl.PlayerStateSuspended = false;
            }
        }     
    }

    /// <summary>
    /// Lerp with t = deltaTime*moveSpeed: at 60 fps and speed 1, t ≈ 0.0167, closing about 1.7% of
    /// the gap per frame; if t reaches 1, Lerp clamps and the object lands at once.
    /// </summary>
    public void GrowGameObject(Transform t, Vector3 target, float moveSpeed)
    {
        t.localPosition = Vector3.Lerp(t.localPosition, target, Time.deltaTime * moveSpeed);
    }

    /// <summary>
    /// Rotates this object by speed degrees per second about one local axis (Transform.Rotate
    /// defaults to self space); a value outside the enum falls back to X.
    /// </summary>
    private void RotateAxisOfSelf(SelfAxis selfAxis, int speed = 2)
    {
        switch (selfAxis)
        {
            case SelfAxis.X:
                transform.Rotate(new Vector3(1f * Time.deltaTime * speed, 0, 0));
                break;
            case SelfAxis.Y:
                transform.Rotate(new Vector3(0, 1f * Time.deltaTime * speed, 0));
                break;
            case SelfAxis.Z:
                transform.Rotate(new Vector3(0, 0, 1 * Time.deltaTime * speed));
                break;
            default:
                transform.Rotate(new Vector3(1f * Time.deltaTime * speed, 0, 0));
                break;
        }
    }
}
