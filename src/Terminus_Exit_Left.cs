/*
 * Plays a door sequence one frame at a time through a chain of boolean flags. Each stage eases a
 * transform toward a target captured in Start, snaps to it once it is close enough, and sets the
 * next flag. Setting the public IsTerminus starts the chain: the frame slides to local x -3.17 and
 * the player is placed with gravity on. Then the door slides out while this object turns, and a
 * DOTween move pushes the player forward. The move's callback sets IsTerminus_2, so the door and
 * the frame slide back. All stages share playerControl's music source.
 */
using UnityEngine;
using DG.Tweening;

public class Terminus_Exit_Left : MonoBehaviour {

    public Transform door;
    public Transform doorGear;
    public Transform doorFrame;
    public Transform doorGearFrame;

    public Transform FallTrigger_Left;
    public Transform player;

    public PlayerControl playerControl;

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
    bool IsTerminus_3 = false;


    Vector3 doorV3_1;
    Vector3 doorFrameV3_1;
    Vector3 localScale_10 = new Vector3(10, 10, 10);

    enum SelfAxis {
        X,
        Y,
        Z
    }

    public Mesh an;


    // Use this for initialization
    void Start () {
        doorV3 = new Vector3(door.localPosition.x,door.localPosition.y,-0.317f);
        doorFrameV3 = new Vector3(-3.17f, doorFrame.localPosition.y, doorFrame.localPosition.z);

        doorV3_1 = new Vector3(door.localPosition.x, door.localPosition.y, 0);
        doorFrameV3_1 = new Vector3(0, doorFrame.localPosition.y, doorFrame.localPosition.z);
    }
	
	// Update is called once per frame
	void Update () {
        //Start
        if (IsTerminus==true)
        {
            Debug.Log("FallTrigger_Left");

            // The clip is assigned and started only when nothing is playing, so this check runs
            // every frame of the stage but starts the clip once instead of restarting it.
            if (playerControl.music.isPlaying == false)
            {
                playerControl.music.clip = playerControl.doorMusic;
                playerControl.music.volume = 1;
                playerControl.music.Play();
            }

            doorFrame.localScale = localScale_10;
            // GrowGameObject lerps with t = Time.deltaTime * moveSpeed, so each frame closes a
            // fraction of the remaining gap. At 60 fps and moveSpeed 1 that is about 1.7% per
            // frame, so x only approaches -3.17 and never lands on it exactly.
            GrowGameObject(doorFrame, doorFrameV3, moveSpeed);
            // Because of that, the stage ends on a 0.1 tolerance and then snaps to the exact
            // target. For example, x = -3.12 gives 0.05, which passes.
            if (Mathf.Abs(doorFrame.localPosition.x+3.17f)<0.1f)
            {
                player.localPosition = new Vector3(-15.17f, -9.9f, -10.5f);
                player.localEulerAngles = new Vector3(0, 180, -90);
                playerControl.PlayerRigidbody.useGravity= true;
                player.GetComponent<BoxCollider>().enabled = true;
                doorFrame.localPosition = doorFrameV3;
                IsTerminus_1 = true;
                IsTerminus = false;
            }
                
        }
        if (IsTerminus_1==true)
        {
            // The fixed 0.01 factor is not scaled by time, so each frame keeps 99% of the volume
            // (1, 0.99, 0.9801 …) until the door arrives and the music stops.
            playerControl.music.volume = Mathf.Lerp(playerControl.music.volume, 0, 0.01f);
            RotateAxisOfSelf(SelfAxis.Y, rotateSpeed);
            GrowGameObject(door, doorV3, moveSpeed);
            if (Mathf.Abs(door.localPosition.z+0.317f)<0.01f)
            {
                playerControl.music.Stop();

                door.localPosition = doorV3;
                IsTerminus_1 = false;
                IsTerminus_1_1 = true;
            }
        }
        if (IsTerminus_1_1==true)
        {
            // The flag is cleared as the push starts, so one DOMove moves the player half a unit
            // forward; its completion starts the closing steps.
            IsTerminus_1_1 = false;
            // Besides setting IsTerminus_2, the callback clears playerExitState and restarts the
            // door clip at full volume for the closing stages.
            player.DOMove(player.position+ player.forward*0.5f, 0.5f).OnComplete(()=> { 
            IsTerminus_2 = true;
            playerControl.playerExitState = false;
            playerControl.music.clip = playerControl.doorMusic;
            playerControl.music.volume = 1;
            playerControl.music.Play();
            });            
        }
        if (IsTerminus_2 == true)
        {
            // A negative speed turns this object back the other way while the door slides to z 0.
            RotateAxisOfSelf(SelfAxis.Y, -1 * rotateSpeed);
            GrowGameObject(door, doorV3_1, moveSpeed);
            if (Mathf.Abs(door.localPosition.z -0)<0.01f)
            {
                door.localPosition = doorV3_1;
                IsTerminus_2 = false;
                IsTerminus_3 = true;
            }
        }
        if (IsTerminus_3==true)
        {
            GrowGameObject(doorFrame, doorFrameV3_1,moveSpeed);
            playerControl.music.volume = Mathf.Lerp(playerControl.music.volume, 0, 0.01f);
            // Once the frame is within 0.1 of x 0, the music stops and the frame snaps and takes
            // the (10, 10, 4) scale. PlayerStateSuspended is cleared, which ends the chain.
            if (Mathf.Abs(doorFrame.localPosition.x)<0.1f)
            {
                playerControl.music.Stop();

                doorFrame.localPosition = doorFrameV3_1;
                doorFrame.localScale = new Vector3(10, 10, 4);
                playerControl.PlayerStateSuspended = false;
                IsTerminus_3 = false;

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
        // Transform.Rotate works in self space by default, turning deltaTime * speed degrees about
        // the chosen local axis. Speed 1 at 60 fps gives about 0.017 degrees per frame, or one
        // degree per second.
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
