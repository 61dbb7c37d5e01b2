/*
 * Lets the player turn slices of a block map by pressing a block and dragging the mouse, and
 * animates each turn over several frames. OnGUI handles input: a press raycasts a block, shows its
 * markers through ClickCube and narrows the allowed-direction flags with Characterlimit and
 * GameObjectPos. A drag past a 4-pixel dead zone then raises turn requests and the target angle f.
 * Update serves each request in two phases: it attaches the blocks to a pivot from playControl2
 * and lerps it to f, then hands the blocks back to parentTransform and reopens input. isFirstMap
 * and isFirstMap1 drive a scripted opening stage in one scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MapControl : MonoBehaviour
{
    /// <summary>
    /// Supplies the six pivot transforms (Right_gameall and the rest), their matching gameallAdd
    /// methods and lists, and parentTransform, which holds the blocks between turns. It also
    /// supplies rotateSpeed for the lerp and playerSuspended, which this class clears while a turn
    /// runs and sets when it ends.
    /// </summary>
    public PlayControl2 playControl2;

    /// <summary>
    /// Only the signs of its world x and z are read, to pick one of four quadrants; a position
    /// exactly on x = 0 or z = 0 matches no quadrant.
    /// </summary>
    public Transform player;

    /// <summary>
    /// Replaced in Start by the audio source held by BackMusicManagement._instance, so a value set
    /// on this field beforehand is not kept. A drag plays it and each finished turn stops it.
    /// </summary>
    public AudioSource music;

    /// <summary>
    /// Also replaced in Start; it is assigned to music.clip before every play in OnGUI.
    /// </summary>
    public AudioClip MapRotateMusic;
    public int Level; //地图对应的层数

    /// <summary>
    /// Gates both the press and the drag handling in OnGUI. It starts false here, and this class
    /// only ever clears it, at the end of the scripted front turn.
    /// </summary>
    public bool MapRotateState = false;

    public bool MapRotateState1 = false;

    /// <summary>
    /// cube1 to cube8 have their BoxColliders switched off throughout the opening stage and
    /// switched back on when the scripted front turn ends. cube1, cube2, cube3 and cube8 also
    /// carry, at child 0, the marker that ChangeCubePlayer lights and ChangeCubeLv hides.
    /// </summary>
    public Transform cube1;
    public Transform cube2;
    public Transform cube3;
    public Transform cube4;
    public Transform cube5;
    public Transform cube6;
    public Transform cube7;
    public Transform cube8;
    /// <summary>
    /// cube9 shows its first two children as the marker in the first opening stage; cube10 loses
    /// its collider when the scripted top turn ends.
    /// </summary>
    public Transform cube9;
    public Transform cube10;
    /// <summary>
    /// cube11 plays the same role as cube9 in the second opening stage, and its collider is
    /// switched off when the scripted front turn ends.
    /// </summary>
    public Transform cube11;

    /// <summary>
    /// pan_Mask1 is hidden when the scripted top turn begins. pan_Mask2 is shown when that turn
    /// ends and hidden again when the front turn begins.
    /// </summary>
    public GameObject pan_Mask1;
    public GameObject pan_Mask2;

    public Material lv;
    public Material hong;

    /// <summary>
    /// True from a turn's setup phase until that turn snaps into place.
    /// </summary>
    public bool Rotateing = false;
    /// <summary>
    /// The block under the latest press that hit a collider; the drag handler recomputes the
    /// direction flags from it before deciding which turn to request.
    /// </summary>
    private Transform pressedBlock;
    private Transform markedBlock;
    /// <summary>
    /// Shown when the scripted front turn ends, at the same moment MapRotateState is cleared.
    /// </summary>
    public GameObject pan_Mask;
    /// <summary>
    /// True while no turn is pending or running; a drag only acts while it is true. A requested
    /// turn clears it, and the completion branch or a withdrawn opening-stage request sets it back.
    /// </summary>
    public bool mapRotateIng = true;

    private Vector2 touchFirst = Vector2.zero; //鼠标按下的屏幕坐标

    private Vector2 touchSecond = Vector2.zero; //鼠标抬起时的屏幕坐标

    public Ray ray; //射线

    public RaycastHit hit; //射线碰撞结果

    public LayerMask layerMask; //射线碰撞遮罩

    /// <summary>
    /// Direction flags: each says whether a drag may request the turn of the same name.
    /// Characterlimit sets them from the player's quadrant, and GameObjectPos then clears more of
    /// them based on the pressed block.
    /// </summary>
    public bool isRight = true;

    public bool isLeft = true;

    public bool isFront = true;

    public bool isTop = true;

    public bool isDown = true;

    public bool isBackward = true;

    public bool isFirstMap1 = false;

    /// <summary>
    /// Stays None until Start or Characterlimit finds the player strictly inside a quadrant. While
    /// it is None, ClickCube lights no markers beyond the empty group, and a press leaves isDrag
    /// unchanged.
    /// </summary>
    public PlayerPos playerPos = PlayerPos.None;

    /// <summary>
    /// Right means positive world x and Up means positive world z, as assigned in Start and
    /// Characterlimit; for example, a player at (3, 0, -2) is RightDown.
    /// </summary>
    public enum PlayerPos
    {
        None,
        LeftUp,
        LeftDown,
        RightUp,
        RightDown
    }

    /// <summary>
    /// Runs once: marks the opening stage, takes the shared rotation sound, and sets the direction
    /// flags from where the player starts.
    /// </summary>
    void Start()
    {
        // Only this scene starts in the opening stage; in any other scene isFirstMap stays false
        // and normal play begins at once.
        if(SceneManager.GetActiveScene().name== "SampleScene 1")
        {
            isFirstMap = true;
        }
        // Reads the audio source and clip from the BackMusicManagement instance, which has to be
        // set before this Start runs or the access throws.
        music = BackMusicManagement._instance.rotateMusic;
        MapRotateMusic = BackMusicManagement._instance.rotateClip;

        //设定player初始化所在位置隐藏周围的方块
        if (player.transform.position.x > 0 && player.transform.position.z > 0)
        {
            // Uses the same table as Characterlimit: x > 0 clears isRight, x < 0 clears isLeft, z
            // > 0 clears isBackward and z < 0 clears isFront, and the other flags stay true. A
            // player on an axis matches no block and keeps the field defaults, all true.
            playerPos = PlayerPos.RightUp;
            isRight = false;
            isBackward = false;
            isLeft = true;
            isTop = true;
            isDown = true;
            isFront = true;
        }

        if (player.transform.position.x > 0 && player.transform.position.z < 0)
        {
            playerPos = PlayerPos.RightDown;
            isRight = false;
            isBackward = true;
            isLeft = true;
            isTop = true;
            isDown = true;
            isFront = false;
        }

        if (player.transform.position.x < 0 && player.transform.position.z > 0)
        {
            playerPos = PlayerPos.LeftUp;
            isRight = true;
            isBackward = false;
            isLeft = false;
            isTop = true;
            isDown = true;
            isFront = true;
         
        }

        if (player.transform.position.x < 0 && player.transform.position.z < 0)
        {
            playerPos = PlayerPos.LeftDown;
            isRight = true;
            isBackward = true;
            isLeft = false;
            isTop = true;
            isDown = true;
            isFront = false;
        }
    }

    /// <summary>
    /// Each turn has a request flag (addRight) and a running flag (addRight2). OnGUI sets the
    /// request. Update does the one-time setup, clears the request and sets the running flag, which
    /// stays set until the pivot reaches f. The other five pairs follow the same pattern.
    /// </summary>
    public bool addRight = false;
    public bool addRight2 = false;

    public bool addBrakward = false;
    public bool addBrakward2 = false;
    public bool addLeft = false;
    public bool addLeft2 = false;
    public bool addFront = false;
    public bool addFront2 = false;
    public bool addDown = false;
    public bool addDown2 = false;
    public bool addTop = false;
    public bool addTop2 = false;
    /// <summary>
    /// True only in the opening scene until the scripted top turn ends, when isFirstMap1 takes
    /// over; both false means normal play.
    /// </summary>
    public bool isFirstMap = false;

    /// <summary>
    /// Target angle in degrees for the running turn, about that pivot's axis. The drag sets it to
    /// 270 or 90 from its direction; when the opening stage withdraws a request, f keeps its
    /// previous value.
    /// </summary>
    public float f = 0;
    /// <summary>
    /// While true, Characterlimit recomputes the direction flags from the player every frame. A
    /// press that may drag sets it false so the per-frame refresh stops rewriting them; mouse-up
    /// and turn completion set it true again.
    /// </summary>
    public bool isBtnInteractable = true;

    /// <summary>
    /// Set by the press: false when the pressed block lies in the player's own x/z quadrant and in
    /// the top or bottom layer (|y| at least 9.5), true otherwise. The drag handler acts only while
    /// it is true.
    /// </summary>
    public bool isDrag = false;

    /// <summary>
    /// True from a press that hit a block until its drag is used up or the mouse is released;
    /// dead-zone drags set it back so a later, longer drag can still act.
    /// </summary>
    public bool isRayTrue = false;
    /// <summary>
    /// Each frame refreshes the direction flags, then runs the setup and animation phases for each
    /// pending turn. Every setup is followed in the same frame by the first animation step, because
    /// the running flag is tested right after it is set. OnGUI runs after Update, so a request
    /// raised by a drag is served from the next frame, when f is already set.
    /// </summary>
    void Update()
    {
        // Does nothing while a press holds isBtnInteractable false.
        Characterlimit();

        // Setup for the turn about the pivot's x axis: hide the markers, zero the pivot, and pass
        // every block under parentTransform to Right_gameallAdd.
        if (addRight)
        {
            // Hides whichever markers ChangeCubePlayer lit; ChangeCubePlayer lights them again
            // when the turn ends.
            ChangeCubeLv(false);
            Debug.Log("1111addRight");
            Rotateing = true;

            // Zeroing the pivot before blocks are handed over makes the lerp run from 0 to f
            // rather than from the previous turn's angle.
            playControl2.Right_gameall.transform.localEulerAngles = new Vector3(0, 0, 0);
            // Walks children from the last index down, so the loop stays valid if the call moves a
            // child out of parentTransform.
            for (int i = playControl2.parentTransform.childCount - 1; i >= 0; i--)
            {              
                playControl2.Right_gameallAdd(playControl2.parentTransform.GetChild(i));      
            }
            addRight = false;
            addRight2 = true;
        }
        if (addRight2)
        {
            // Moves a fixed fraction of the remaining rotation each frame, so the turn slows as it
            // nears f and its pace depends on frame rate. If rotateSpeed were 0.1, each frame
            // would close about a tenth of what is left. A value of 1 or more reaches f at once,
            // since Quaternion.Lerp clamps its fraction.
            playControl2.Right_gameall.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(new Vector3(playControl2.Right_gameall.transform.localEulerAngles.x, playControl2.Right_gameall.transform.localEulerAngles.y, playControl2.Right_gameall.transform.localEulerAngles.z)), Quaternion.Euler(new Vector3(f, 0, 0)), playControl2.rotateSpeed);
            // Cleared on every frame the turn runs and set again when it ends.
            playControl2.playerSuspended = false;
            // Ends once the x euler angle is within 1 degree of f, for example at 269.4 when f is
            // 270. localEulerAngles returns values from 0 to 360, which is the range f's 90 and
            // 270 lie in.
            if (Mathf.Abs(playControl2.Right_gameall.transform.localEulerAngles.x - f) <= 1)
            {
                // Relights the marker for the player's new quadrant before the blocks are
                // released.
                ChangeCubePlayer();
                Rotateing = false;
                playControl2.playerSuspended = true;
                music.Stop();
                // Snaps away the last gap of under one degree so the slice lands exactly on f.
                playControl2.Right_gameall.transform.localEulerAngles = new Vector3(f, 0, 0);
                // Counts down because assigning parent removes the child from the pivot and shifts
                // the later indices; counting up would skip every other block.
                for (int i = playControl2.Right_gameall.transform.childCount - 1; i >= 0; i--)
                {                   
                    playControl2.Right_gameall.transform.GetChild(i).parent = playControl2.parentTransform ;                   
                }
                // Empties the list paired with this pivot once its blocks are released.
                playControl2.RightList.Clear();
                addRight2 = false;
                // Reopens input: mapRotateIng lets the next drag act, and isBtnInteractable lets
                // Characterlimit track the player again.
                mapRotateIng = true;
                isBtnInteractable = true;
            }
        }

        // Same two phases as the right turn, but the Backward_gameall pivot turns about its z
        // axis.
        if (addBrakward)
        {
            ChangeCubeLv(false);
            Rotateing = true;
            Debug.Log("1111addBrakward");
            playControl2.Backward_gameall.transform.localEulerAngles = new Vector3(0, 0, 0);
            for (int i = playControl2.parentTransform.childCount - 1; i >= 0; i--)
            {              
                playControl2.Backward_gameallAdd(playControl2.parentTransform.GetChild(i));
            }
            addBrakward = false;
            addBrakward2 = true;
        }
        if (addBrakward2)
        {
            playControl2.Backward_gameall.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(new Vector3(playControl2.Backward_gameall.transform.localEulerAngles.x, playControl2.Backward_gameall.transform.localEulerAngles.y, playControl2.Backward_gameall.transform.localEulerAngles.z)), Quaternion.Euler(new Vector3(0, 0, f)), playControl2.rotateSpeed);
            playControl2.playerSuspended = false;
            // Completion tests the z euler angle, matching the z target of the lerp above.
            if (Mathf.Abs(playControl2.Backward_gameall.transform.localEulerAngles.z - f) <= 1)
            {
                ChangeCubePlayer();                
                Rotateing = false;
                playControl2.playerSuspended = true;
                music.Stop();
                playControl2.Backward_gameall.transform.localEulerAngles = new Vector3(0, 0, f);
                for (int i = playControl2.Backward_gameall.transform.childCount - 1; i >= 0; i--)
                {                  
                    playControl2.Backward_gameall.transform.GetChild(i).parent = playControl2.parentTransform;                  
                }
                playControl2.BackwardList.Clear();
                addBrakward2 = false;
                mapRotateIng = true;
                isBtnInteractable = true;
            }
        }

        // Same two phases about the x axis as the right turn, on the Left_gameall pivot.
        if (addLeft)
        {
            ChangeCubeLv(false);
            Rotateing = true;
            Debug.Log("1111addLeft");
            playControl2.Left_gameall.transform.localEulerAngles = new Vector3(0, 0, 0);

            for (int i = playControl2.parentTransform.childCount - 1; i >= 0; i--)
            {               
                playControl2.Left_gameallAdd(playControl2.parentTransform.GetChild(i));    
            }
            addLeft = false;
            addLeft2 = true;
        }
        if (addLeft2)
        {
            playControl2.playerSuspended = false;
            playControl2.Left_gameall.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(new Vector3(playControl2.Left_gameall.transform.localEulerAngles.x, playControl2.Left_gameall.transform.localEulerAngles.y, playControl2.Left_gameall.transform.localEulerAngles.z)), Quaternion.Euler(new Vector3(f, 0, 0)), playControl2.rotateSpeed);
            if (Mathf.Abs(playControl2.Left_gameall.transform.localEulerAngles.x - f) <= 1)
            {
                ChangeCubePlayer();                
                Rotateing = false;
                playControl2.playerSuspended = true;
                music.Stop();
                playControl2.Left_gameall.transform.localEulerAngles = new Vector3(f, 0, 0);
                for (int i = playControl2.Left_gameall.transform.childCount - 1; i >= 0; i--)
                {                   
                    playControl2.Left_gameall.transform.GetChild(i).parent = playControl2.parentTransform ;                  
                }
                playControl2.LeftList.Clear();
                addLeft2 = false;
                mapRotateIng = true;
                isBtnInteractable = true;
            }
        }

        // Same two phases, with the Down_gameall pivot turning about its y axis.
        if (addDown)
        {
            ChangeCubeLv(false);
            Rotateing = true;
            Debug.Log("1111addDown");
            playControl2.Down_gameall.transform.localEulerAngles = new Vector3(0, 0, 0);
         
            for (int i = playControl2.parentTransform.childCount - 1; i >= 0; i--)
            {             
                playControl2.Down_gameallAdd(playControl2.parentTransform.GetChild(i));          
            }
            addDown = false;
            addDown2 = true;
        }
        if (addDown2)
        {
            playControl2.playerSuspended = false;
            playControl2.Down_gameall.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(new Vector3(playControl2.Down_gameall.transform.localEulerAngles.x, playControl2.Down_gameall.transform.localEulerAngles.y, playControl2.Down_gameall.transform.localEulerAngles.z)), Quaternion.Euler(new Vector3(0, f, 0)), playControl2.rotateSpeed);
            if (Mathf.Abs(playControl2.Down_gameall.transform.localEulerAngles.y - f) <= 1)
            {                
                ChangeCubePlayer();                
                Rotateing = false;
                playControl2.playerSuspended = true;
                music.Stop();
                playControl2.Down_gameall.transform.localEulerAngles = new Vector3(0, f, 0);
                for (int i = playControl2.Down_gameall.transform.childCount - 1; i >= 0; i--)
                {
                    playControl2.Down_gameall.transform.GetChild(i).parent = playControl2.parentTransform;
                }
                playControl2.DownList.Clear();
                addDown2 = false;
                isBtnInteractable = true;
                mapRotateIng = true;
            }
        }

        // Top turn, about the y axis like the down turn; in the opening stage it is the first
        // scripted move.
        if (addTop)
        {
            ChangeCubeLv(false);
            Rotateing = true;
            Debug.Log("1111addTop");
            // Hidden as soon as the scripted top turn starts.
            if (isFirstMap)
            {
                pan_Mask1.SetActive(false);
            }
            playControl2.Top_gameall.transform.localEulerAngles = new Vector3(0, 0, 0);
          
            for (int i = playControl2.parentTransform.childCount - 1; i >= 0; i--)
            {             
                playControl2.Top_gameallAdd(playControl2.parentTransform.GetChild(i));              
            }
            addTop = false;
            addTop2 = true;
        }
        if (addTop2)
        {
            playControl2.playerSuspended = false;
            playControl2.Top_gameall.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(new Vector3(playControl2.Top_gameall.transform.localEulerAngles.x, playControl2.Top_gameall.transform.localEulerAngles.y, playControl2.Top_gameall.transform.localEulerAngles.z)), Quaternion.Euler(new Vector3(0, f, 0)), playControl2.rotateSpeed);
            // Completion tests the y euler angle, matching the y target of the lerp.
            if (Mathf.Abs(playControl2.Top_gameall.transform.localEulerAngles.y - f) <= 1)
            {
                // Advances the opening to its second stage before ChangeCubePlayer runs, so that
                // call already sees isFirstMap false and isFirstMap1 true and lights cube11 or
                // another marker instead of cube9.
                if (isFirstMap)
                {
                    isFirstMap = false;
                    isFirstMap1 = true;
                    cube10.GetComponent<BoxCollider>().enabled = false;
                    pan_Mask2.SetActive(true);
                }
                ChangeCubePlayer();             
                Rotateing = false;
                music.Stop();
                playControl2.playerSuspended = true;
                playControl2.Top_gameall.transform.localEulerAngles = new Vector3(0, f, 0);
                for (int i = playControl2.Top_gameall.transform.childCount - 1; i >= 0; i--)
                {                
                    playControl2.Top_gameall.transform.GetChild(i).parent = playControl2.parentTransform;                   
                }
                playControl2.TopList.Clear();
                addTop2 = false;
                isBtnInteractable = true;
                mapRotateIng = true;
                
            }
        }

        // Front turn, about the z axis; in the second opening stage it is the scripted move that
        // ends the opening.
        if (addFront)
        {
            ChangeCubeLv(false);
            Rotateing = true;
            if (isFirstMap1)
            {
                pan_Mask2.SetActive(false);
            }
            playControl2.Front_gameall.transform.localEulerAngles = new Vector3(0, 0, 0);
            for (int i = playControl2.parentTransform.childCount - 1; i >= 0; i--)
            {              
                playControl2.Front_gameallAdd(playControl2.parentTransform.GetChild(i));       
            }
            addFront = false;
            addFront2 = true;
        }
        if (addFront2)
        {
            playControl2.playerSuspended = false;
            playControl2.Front_gameall.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(new Vector3(playControl2.Front_gameall.transform.localEulerAngles.x, playControl2.Front_gameall.transform.localEulerAngles.y, playControl2.Front_gameall.transform.localEulerAngles.z)), Quaternion.Euler(new Vector3(0, 0, f)), playControl2.rotateSpeed);
            if (Mathf.Abs(playControl2.Front_gameall.transform.localEulerAngles.z - f) <= 1)
            {
                // Set before the opening branch, which sets it back to false when this turn ends
                // the opening.
                playControl2.playerSuspended = true;
                if (isFirstMap1)
                {
                    // Restores the colliders of cube1 to cube8, which both opening stages kept
                    // off, and removes cube11's.
                    cube1.GetComponent<BoxCollider>().enabled = true;
                    cube2.GetComponent<BoxCollider>().enabled = true;
                    cube3.GetComponent<BoxCollider>().enabled = true;
                    cube4.GetComponent<BoxCollider>().enabled = true;
                    cube5.GetComponent<BoxCollider>().enabled = true;
                    cube6.GetComponent<BoxCollider>().enabled = true;
                    cube7.GetComponent<BoxCollider>().enabled = true;
                    cube8.GetComponent<BoxCollider>().enabled = true;
                    cube11.GetComponent<BoxCollider>().enabled = false;

                    isFirstMap1 = false;
                    pan_Mask.SetActive(true);
                    // With MapRotateState false, OnGUI ignores further presses and drags.
                    MapRotateState = false;
                    playControl2.playerSuspended = false;
                }
                // Runs after isFirstMap1 is cleared, so the normal-play markers are used.
                ChangeCubePlayer();              
                Rotateing = false;
                music.Stop();
                playControl2.Front_gameall.transform.localEulerAngles = new Vector3(0, 0, f);
                for (int i = playControl2.Front_gameall.transform.childCount - 1; i >= 0; i--)
                {                 
                    playControl2.Front_gameall.transform.GetChild(i).parent = playControl2.parentTransform;                
                }
                playControl2.FrontList.Clear();
                addFront2 = false;
                mapRotateIng = true;
                isBtnInteractable = true;
            }
        }
    }

    /// <summary>
    /// Lights the marker for the player's current quadrant: cube2 for x &gt; 0 and z &gt; 0, cube1
    /// for x &gt; 0 and z &lt; 0, cube3 for x &lt; 0 and z &gt; 0, cube8 for x &lt; 0 and z &lt; 0.
    /// In the opening stages cube9 or cube11 replaces cube2 or cube3, and cube1 to cube8 are kept
    /// without colliders.
    /// </summary>
    public void ChangeCubePlayer()
    {
        if (player.transform.position.x > 0 && player.transform.position.z > 0)
        {
            // The first stage lights both cube9 children instead of cube2's marker.
            if (isFirstMap)
            {
                cube9.GetChild(0).gameObject.SetActive(true);
                cube9.GetChild(1).gameObject.SetActive(true);
                cube1.GetComponent<BoxCollider>().enabled = false;
                cube2.GetComponent<BoxCollider>().enabled = false;
                cube3.GetComponent<BoxCollider>().enabled = false;
                cube4.GetComponent<BoxCollider>().enabled = false;
                cube5.GetComponent<BoxCollider>().enabled = false;
                cube6.GetComponent<BoxCollider>().enabled = false;
                cube7.GetComponent<BoxCollider>().enabled = false;
                cube8.GetComponent<BoxCollider>().enabled = false;
                Debug.Log("cube1"+cube1.GetComponent<BoxCollider>().enabled.ToString());
            }
            else
            {
                cube2.GetChild(0).gameObject.SetActive(true);
            }
        }
        // There is no stage check here: cube1's marker lights whenever the player is in this
        // quadrant, in any stage.
        if (player.transform.position.x > 0 && player.transform.position.z < 0)
        {
            cube1.GetChild(0).gameObject.SetActive(true);
        }
        if (player.transform.position.x < 0 && player.transform.position.z > 0)
        {
            // The second stage lights cube11 instead of cube3's marker.
            if (isFirstMap1)
            {
                cube11.GetChild(0).gameObject.SetActive(true);
                cube11.GetChild(1).gameObject.SetActive(true);
                cube1.GetComponent<BoxCollider>().enabled = false;
                cube2.GetComponent<BoxCollider>().enabled = false;
                cube3.GetComponent<BoxCollider>().enabled = false;
                cube4.GetComponent<BoxCollider>().enabled = false;
                cube5.GetComponent<BoxCollider>().enabled = false;
                cube6.GetComponent<BoxCollider>().enabled = false;
                cube7.GetComponent<BoxCollider>().enabled = false;
                cube8.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                cube3.GetChild(0).gameObject.SetActive(true);
            }     
        }
        if (player.transform.position.x < 0 && player.transform.position.z < 0)
        {
            cube8.GetChild(0).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows or hides, according to the stage, the markers ChangeCubePlayer may have lit; Update
    /// calls it with false when a turn starts. In the opening stages the colliders of cube1 to
    /// cube8 are switched off whatever b is.
    /// </summary>
    public void ChangeCubeLv(bool b)
    {
        if(isFirstMap)
        {
            cube9.GetChild(0).gameObject.SetActive(b);
            cube9.GetChild(1).gameObject.SetActive(b);
            cube1.GetComponent<BoxCollider>().enabled = false;
            cube2.GetComponent<BoxCollider>().enabled = false;
            cube3.GetComponent<BoxCollider>().enabled = false;
            cube4.GetComponent<BoxCollider>().enabled = false;
            cube5.GetComponent<BoxCollider>().enabled = false;
            cube6.GetComponent<BoxCollider>().enabled = false;
            cube7.GetComponent<BoxCollider>().enabled = false;
            cube8.GetComponent<BoxCollider>().enabled = false;
            Debug.Log("cube1" + cube1.GetComponent<BoxCollider>().enabled.ToString());
        }
        else if(isFirstMap1)
        {
            cube11.GetChild(0).gameObject.SetActive(b);
            cube11.GetChild(1).gameObject.SetActive(b);
            cube1.GetComponent<BoxCollider>().enabled = false;
            cube2.GetComponent<BoxCollider>().enabled = false;
            cube3.GetComponent<BoxCollider>().enabled = false;
            cube4.GetComponent<BoxCollider>().enabled = false;
            cube5.GetComponent<BoxCollider>().enabled = false;
            cube6.GetComponent<BoxCollider>().enabled = false;
            cube7.GetComponent<BoxCollider>().enabled = false;
            cube8.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            // Covers all four normal-play markers at once, so hiding works without knowing the
            // player's quadrant.
            cube1.GetChild(0).gameObject.SetActive(b);
            cube2.GetChild(0).gameObject.SetActive(b);
            cube3.GetChild(0).gameObject.SetActive(b);
            cube8.GetChild(0).gameObject.SetActive(b);
        }
    }

    /// <summary>
    /// Rebuilds the direction flags and playerPos from the player's quadrant, using the same table
    /// as Start. While isBtnInteractable is false it does nothing and keeps the flags a press
    /// prepared.
    /// </summary>
    public void Characterlimit()
    {
        if (isBtnInteractable)
        {
            // A player on x = 0 or z = 0 matches none of the four blocks and keeps the previous
            // flags and playerPos.
            if (player.transform.position.x > 0 && player.transform.position.z > 0)
            {
                playerPos = PlayerPos.RightUp;
                isRight = false;
                isBackward = false;
                isLeft = true;
                isTop = true;
                isDown = true;
                isFront = true;
            }
            if (player.transform.position.x > 0 && player.transform.position.z < 0)
            {
                playerPos = PlayerPos.RightDown;
                isRight = false;
                isBackward = true;
                isLeft = true;
                isTop = true;
                isDown = true;
                isFront = false;
            }
            if (player.transform.position.x < 0 && player.transform.position.z > 0)
            {
                playerPos = PlayerPos.LeftUp;
                isRight = true;
                isBackward = false;
                isLeft = false;
                isTop = true;
                isDown = true;
                isFront = true;
            }
            if (player.transform.position.x < 0 && player.transform.position.z < 0)
            {
                playerPos = PlayerPos.LeftDown;
                isRight = true;
                isBackward = true;
                isLeft = false;
                isTop = true;
                isDown = true;
                isFront = false;
            }
        }
    }

    /// <summary>
    /// Shows or hides the marker group under a clicked block. It first hides all eight markers and
    /// sets the group's visibility to b. With b true it then lights a subset chosen by playerPos
    /// and the block's position: the signs of x and z, and whether y is at least 10, between 0 and
    /// 10, or below 0.
    /// </summary>
    public void ClickCube(Transform t1,bool b)
    {      
        // Does nothing in either opening stage or for the three blocks named Cube (9), Cube (10)
        // and Cube (11).
        if (!isFirstMap && !isFirstMap1 && t1.name != "Cube (9)" && t1.name != "Cube (10)" && t1.name != "Cube (11)")
        {
            // Child 1 of the block has to exist and hold at least eight children; GetChild throws
            // otherwise.
            Transform t = t1.GetChild(1);
            t.GetChild(0).gameObject.SetActive(false);
            t.GetChild(1).gameObject.SetActive(false);
            t.GetChild(2).gameObject.SetActive(false);
            t.GetChild(3).gameObject.SetActive(false);
            t.GetChild(4).gameObject.SetActive(false);
            t.GetChild(5).gameObject.SetActive(false);
            t.GetChild(6).gameObject.SetActive(false);
            t.GetChild(7).gameObject.SetActive(false);

             // With b false, both the group and every marker end up hidden, which is how mouse-up
             // and a requested turn clear it.
             t.gameObject.SetActive(b);


            if (b)
            {
                switch (playerPos)
                {
                    case PlayerPos.None:
                        break;
                    case PlayerPos.LeftUp://主角在Cube（5）第五块上
                        // Example: with the player LeftUp and a block at (-5, 15, -5), the test x
                        // < 0, z < 0 and y at least 10 lights markers 0 and 3. A block at y
                        // exactly 0 falls into none of the three height bands and lights nothing
                        // from them.
                        if (t1.transform.position.x < 0)
                        {
                            if (t1.transform.position.z < 0 && t1.transform.position.y >= 10)
                            {
                                t.GetChild(0).gameObject.SetActive(true);
                                t.GetChild(3).gameObject.SetActive(true);
                            }
                            if (t1.transform.position.z < 0 && t1.transform.position.y < 10 && t1.transform.position.y > 0)
                            {
                                t.GetChild(4).gameObject.SetActive(true);
                                t.GetChild(5).gameObject.SetActive(true);
                            }
                            if (t1.transform.position.z < 0 && t1.transform.position.y < 10 && t1.transform.position.y < 0)
                            {
                                t.GetChild(6).gameObject.SetActive(true);
                                t.GetChild(7).gameObject.SetActive(true);
                            }
                        }
                        // With x > 0 and z > 0, markers 0, 1, 5 and 6 light at any height.
                        if (t1.transform.position.x > 0 && t1.transform.position.z > 0)
                        {
                            t.GetChild(0).gameObject.SetActive(true);
                            t.GetChild(1).gameObject.SetActive(true);
                            t.GetChild(5).gameObject.SetActive(true);
                            t.GetChild(6).gameObject.SetActive(true);
                        }
                        // The x > 0, z < 0 cases light those same four plus one chosen by height:
                        // 3, 4 or 7.
                        if (t1.transform.position.x > 0 && t1.transform.position.z < 0 && t1.transform.position.y >= 10)
                        {
                            t.GetChild(0).gameObject.SetActive(true);
                            t.GetChild(1).gameObject.SetActive(true);
                            t.GetChild(5).gameObject.SetActive(true);
                            t.GetChild(6).gameObject.SetActive(true);
                            t.GetChild(3).gameObject.SetActive(true);
                        }
                        if (t1.transform.position.x > 0 && t1.transform.position.z < 0 && t1.transform.position.y < 10 && t1.transform.position.y > 0)
                        {
                            t.GetChild(0).gameObject.SetActive(true);
                            t.GetChild(1).gameObject.SetActive(true);
                            t.GetChild(5).gameObject.SetActive(true);
                            t.GetChild(6).gameObject.SetActive(true);
                            t.GetChild(4).gameObject.SetActive(true);
                        }
                        if (t1.transform.position.x > 0 && t1.transform.position.z < 0 && t1.transform.position.y < 10 && t1.transform.position.y < 0)
                        {
                            t.GetChild(0).gameObject.SetActive(true);
                            t.GetChild(1).gameObject.SetActive(true);
                            t.GetChild(5).gameObject.SetActive(true);
                            t.GetChild(6).gameObject.SetActive(true);
                            t.GetChild(7).gameObject.SetActive(true);
                        }
                        break;
                    case PlayerPos.LeftDown: //Cube（7） 第四块上
                        if (t1.transform.position.x < 0)
                        {
                            if (t1.transform.position.z > 0 && t1.transform.position.y >= 10)
                            {
                                t.GetChild(1).gameObject.SetActive(true);
                                t.GetChild(2).gameObject.SetActive(true);
                            }
                            if (t1.transform.position.z < 0 && t1.transform.position.y < 10 && t1.transform.position.y > 0)
                            {
                                t.GetChild(4).gameObject.SetActive(true);                                 
                                t.GetChild(5).gameObject.SetActive(true);
                            }
                            if (t1.transform.position.z < 0 && t1.transform.position.y < 10 && t1.transform.position.y < 0)
                            {
                                t.GetChild(6).gameObject.SetActive(true);                               
                                t.GetChild(7).gameObject.SetActive(true);
                            }
                        }
                        // For x > 0 markers 0, 1, 5 and 6 always light and the height bands add
                        // more; SetActive(true) again on a lit marker changes nothing.
                        if (t1.transform.position.x > 0)
                        {
                            t.GetChild(0).gameObject.SetActive(true);
                            t.GetChild(1).gameObject.SetActive(true);
                            t.GetChild(5).gameObject.SetActive(true);
                            t.GetChild(6).gameObject.SetActive(true);
                            if (t1.transform.position.z > 0 && t1.transform.position.y >= 10)
                            {
                                t.GetChild(1).gameObject.SetActive(true);
                                t.GetChild(2).gameObject.SetActive(true);
                            }
                            if (t1.transform.position.z < 0 && t1.transform.position.y < 10 && t1.transform.position.y > 0)
                            {
                                t.GetChild(4).gameObject.SetActive(true);                               
                                t.GetChild(5).gameObject.SetActive(true);
                            }
                            if (t1.transform.position.z < 0 && t1.transform.position.y < 10 && t1.transform.position.y < 0)
                            {
                                t.GetChild(6).gameObject.SetActive(true);                            
                                t.GetChild(7).gameObject.SetActive(true);
                            }
                        }
                        break;
                    // Example: with the player RightUp and a block at (-5, 5, -5), x < 0 lights 2,
                    // 3, 4 and 7, and the middle band adds 4 and 5, giving 2, 3, 4, 5 and 7.
                    case PlayerPos.RightUp:  //Cube（4）第二块上
                        if (t1.transform.position.x < 0)
                        {
                      
                            t.GetChild(2).gameObject.SetActive(true);
                            t.GetChild(3).gameObject.SetActive(true);
                            t.GetChild(4).gameObject.SetActive(true);                       
                            t.GetChild(7).gameObject.SetActive(true);
                            if (t1.transform.position.z < 0 && t1.transform.position.y >= 10)
                            {
                                t.GetChild(0).gameObject.SetActive(true);
                                t.GetChild(3).gameObject.SetActive(true);
                            }
                            if (t1.transform.position.z < 0 && t1.transform.position.y < 10 && t1.transform.position.y > 0)
                            {
                                t.GetChild(4).gameObject.SetActive(true);
                                t.GetChild(5).gameObject.SetActive(true);
                            }
                            if (t1.transform.position.z < 0 && t1.transform.position.y < 10 && t1.transform.position.y < 0)
                            {
                                t.GetChild(6).gameObject.SetActive(true);                              
                                t.GetChild(7).gameObject.SetActive(true);
                            }
                        }
                        // For x > 0 only the z < 0 height bands light anything; a block with x > 0
                        // and z > 0 shows its group with every marker hidden.
                        if (t1.transform.position.x > 0)
                        {
                            if (t1.transform.position.z < 0 && t1.transform.position.y >= 10)
                            {
                                t.GetChild(0).gameObject.SetActive(true);
                                t.GetChild(3).gameObject.SetActive(true);
                            }
                            if (t1.transform.position.z < 0 && t1.transform.position.y < 10 && t1.transform.position.y > 0)
                            {
                                t.GetChild(4).gameObject.SetActive(true);
                                t.GetChild(5).gameObject.SetActive(true);
                            }
                            if (t1.transform.position.z < 0 && t1.transform.position.y < 10 && t1.transform.position.y < 0)
                            {
                                t.GetChild(6).gameObject.SetActive(true);
                                t.GetChild(7).gameObject.SetActive(true);
                            }
                        }
                        break;
                    // Mirrors RightUp, except that the top band needs z > 0 and lights 1 and 2.
                    case PlayerPos.RightDown: //Cube（2）第三块上
                        if (t1.transform.position.x < 0)
                        {
                            t.GetChild(2).gameObject.SetActive(true);
                            t.GetChild(3).gameObject.SetActive(true);
                            t.GetChild(4).gameObject.SetActive(true);                  
                            t.GetChild(7).gameObject.SetActive(true);
                            if (t1.transform.position.z > 0 && t1.transform.position.y >= 10)
                            {
                                t.GetChild(1).gameObject.SetActive(true);
                                t.GetChild(2).gameObject.SetActive(true);
                            }
                            if (t1.transform.position.z < 0 && t1.transform.position.y < 10 && t1.transform.position.y > 0)
                            {
                                t.GetChild(4).gameObject.SetActive(true);
                                t.GetChild(5).gameObject.SetActive(true);
                            }
                            if (t1.transform.position.z < 0 && t1.transform.position.y < 10 && t1.transform.position.y < 0)
                            {
                                t.GetChild(6).gameObject.SetActive(true);
                                t.GetChild(7).gameObject.SetActive(true);
                            }
                        }
                        if (t1.transform.position.x > 0)
                        {
                            if (t1.transform.position.z > 0 && t1.transform.position.y >= 10)
                            {
                                t.GetChild(1).gameObject.SetActive(true);
                                t.GetChild(2).gameObject.SetActive(true);
                            }
                            if (t1.transform.position.z < 0 && t1.transform.position.y < 10 && t1.transform.position.y > 0)
                            {
                                t.GetChild(4).gameObject.SetActive(true);
                                t.GetChild(5).gameObject.SetActive(true);
                            }
                            if (t1.transform.position.z < 0 && t1.transform.position.y < 10 && t1.transform.position.y < 0)
                            {
                                t.GetChild(6).gameObject.SetActive(true);
                                t.GetChild(7).gameObject.SetActive(true);
                            }
                        }
                        break;
                    default:
                        break;
                }

               
            }

        }
    }

    //点击状态检测
    private void OnGUI()
    {
        #region 鼠标按下时

        // OnGUI can run several times per frame, once per event, and each region below handles one
        // event type. A press, while MapRotateState is true, casts a ray from the mouse and
        // prepares the direction flags and isDrag.
        if (Event.current.type == EventType.MouseDown)
            if (MapRotateState)
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition); //从屏幕点射出的射线
                // Only colliders on layerMask within 1000 units count. A miss leaves isRayTrue,
                // pressedBlock and isDrag as they were.
                if (Physics.Raycast(ray, out hit, 1000, layerMask))
                {
                    isRayTrue = true;
                    // Narrows the flags at once; the drag handler recomputes them from scratch
                    // when the drag arrives.
                    GameObjectPos(hit.collider.transform);
                    pressedBlock = hit.collider.transform;

                    Debug.Log("pos" + hit.collider.transform.position + hit.collider.transform.name);

                    // Kept apart from pressedBlock because the drag nulls pressedBlock, while
                    // mouse-up still needs the block to clear its markers.
                    markedBlock = pressedBlock;

                    ClickCube(pressedBlock, true);

                    //点击方块后点击地图箭头处理             
                    switch (playerPos)
                    {
                        case PlayerPos.None:
                            break;
                        case PlayerPos.LeftUp:

                            // No drag for a block in the player's own quadrant in the top or
                            // bottom layer; for example, with the player LeftUp, a block at (-5,
                            // 10, 5) gives isDrag false.
                            if (hit.collider.transform.position.x < 0 && hit.collider.transform.position.z > 0 && (hit.collider.transform.position.y >= 9.5f || hit.collider.transform.position.y <= -9.5f))
                            {
                                isDrag = false;
                            }
                            else 
                            {
                                // Stops Characterlimit from rewriting the flags each frame until
                                // mouse-up or the end of a turn.
                                isBtnInteractable = false;
                                isDrag = true;
                            }
                            break;
                        case PlayerPos.LeftDown:
                            Debug.Log("3333");
                            if (hit.collider.transform.position.x < 0 && hit.collider.transform.position.z < 0 && (hit.collider.transform.position.y >= 9.5f || hit.collider.transform.position.y <= -9.5f))
                            {
                                Debug.Log("2222");
                                isDrag = false;
                              
                            }
                            else
                            {
                                isBtnInteractable = false;
                                isDrag = true;
                            }
                            break;
                        case PlayerPos.RightUp:
                            if (hit.collider.transform.position.x > 0 && hit.collider.transform.position.z > 0 && (hit.collider.transform.position.y >= 9.5f || hit.collider.transform.position.y <= -9.5f))
                            {
                                isDrag = false;
                            }
                            else
                            {
                                isBtnInteractable = false;
                                isDrag = true;
                            }
                            break;
                        case PlayerPos.RightDown:
                            if (hit.collider.transform.position.x > 0 && hit.collider.transform.position.z < 0 && (hit.collider.transform.position.y >= 9.5f || hit.collider.transform.position.y <= -9.5f))
                            {
                                isDrag = false;
                            }
                            else
                            {
                                isBtnInteractable = false;
                                isDrag = true;
                            }
                            break;
                        default:
                            break;
                    }
                }
                // Recorded on every press while MapRotateState is true, even one that misses.
                touchFirst = Event.current.mousePosition;
            }

        #endregion
        #region 鼠标拖动时
        // A drag acts only when all of these hold: no turn is pending or running, the press
        // allowed a drag, MapRotateState is true, and the press has not been used up.
        if (Event.current.type == EventType.MouseDrag)    
            if (mapRotateIng)
                if (isDrag)
                if (MapRotateState)
                {
                    if (isRayTrue)
                    {
                        // Used up first; the dead-zone check at the end gives the press back for
                        // small moves.
                        isRayTrue = false;
                        touchSecond = Event.current.mousePosition;//获取鼠标位置

                        // Briefly lifts the freeze so Characterlimit resets the flags from the
                        // player's quadrant, narrows them with the pressed block, then freezes
                        // again so Update cannot undo them before the turn is requested.
                        if (pressedBlock != null)
                        {
                            Debug.Log("进入拖动" + pressedBlock.name);
                            isBtnInteractable = true;
                            Characterlimit();
                            GameObjectPos(pressedBlock);
                            isBtnInteractable = false;
                            Debug.Log("istop" + isTop + "   isdown" + isDown + "   isright" + isRight + "   isleft" + isLeft + "    isfront" + isFront + "    isbackward" + isBackward);
                        }
                        // Both points come from Event.current in GUI coordinates, so they are only
                        // compared with each other.
                        Vector2 dir = touchSecond - touchFirst;
                        float x = dir.x;
                        float y = dir.y;
                        // The larger axis picks the family of turns. When |x| equals |y| neither
                        // branch runs, so a drag of (5, 5) starts nothing, yet it still uses up
                        // the press because it is outside the dead zone.
                        if (Math.Abs(x) > Math.Abs(y))
                        {
                            // A dead zone of 4 pixels. For example, a drag of (3, 1) starts
                            // nothing yet; the press is kept for its next drag event.
                            if (Math.Abs(x) > 4f)
                            {
                                // The four checks are independent: every flag still true here
                                // requests its turn. For example, with the player RightUp and a
                                // block at (5, 5, -5), Characterlimit clears Right and Backward,
                                // and GameObjectPos then clears Front, Down and Left, so only
                                // isTop remains and a horizontal drag requests the top turn.
                                if (isTop)
                                {
                                    music.clip = MapRotateMusic;
                                    music.Play();
                                    Debug.Log("拖动isTop");
                                    addTop = true;
                                    pressedBlock = null;
                                    mapRotateIng = false;

                                    ClickCube(markedBlock, false);
                                }

                                if (isFront)
                                {
                                    music.clip = MapRotateMusic;
                                    music.Play();
                                    Debug.Log("拖动isFront");
                                    addFront = true;
                                    pressedBlock = null;
                                    mapRotateIng = false;

                                    ClickCube(markedBlock, false);
                                }

                                if (isDown)
                                {
                                    music.clip = MapRotateMusic;
                                    music.Play();
                                    Debug.Log("拖动isDown");
                                    addDown = true;
                                    pressedBlock = null;
                                    mapRotateIng = false;

                                    ClickCube(markedBlock, false);
                                }

                                if (isBackward)
                                {
                                    music.clip = MapRotateMusic;
                                    music.Play();
                                    Debug.Log("拖动isBackward");
                                    addBrakward = true;
                                    pressedBlock = null;
                                    mapRotateIng = false;

                                    ClickCube(markedBlock, false);
                                }                               

                                // A move to the right sets f to 270; outside the opening stage, a
                                // move to the left sets it to 90.
                                if (touchSecond.x > touchFirst.x)
                                {
                                    f = 270;
                                }
                                else if (touchSecond.x < touchFirst.x)
                                {
                                    // In the opening stages a leftward drag withdraws the scripted
                                    // request (top in stage one, front in stage two) and reopens
                                    // input, leaving f as it was; only a rightward drag goes on to
                                    // turn.
                                    if(isFirstMap)
                                    {
                                        addTop = false;
                                        mapRotateIng = true;
                                    }
                                    else if(isFirstMap1)
                                    {
                                        addFront = false;
                                        mapRotateIng = true;
                                    }
                                    else
                                    {
                                        f = 90;
                                    }
                                }
                            }
                        }
                        else if (Math.Abs(y) > Math.Abs(x))
                        {
                            if (Math.Abs(y) > 4f)
                            {

                                // Vertical drags can request only the left and right turns.
                                if (isLeft)
                                {
                                    music.clip = MapRotateMusic;
                                    music.Play();
                                    Debug.Log("拖动isLeft");
                                    addLeft = true;
                                    pressedBlock = null;
                                    mapRotateIng = false;

                                    ClickCube(markedBlock, false);
                                }

                                if (isRight)
                                {
                                    music.clip = MapRotateMusic;
                                    music.Play();
                                    Debug.Log("拖动isRight");
                                    addRight = true;
                                    pressedBlock = null;
                                    mapRotateIng = false;
                                    ClickCube(markedBlock, false);
                                }                                

                                // GUI y grows downward, so a touchSecond.y larger than
                                // touchFirst.y means the pointer moved down the screen, which sets
                                // f to 270; an upward move sets 90.
                                if (touchSecond.y > touchFirst.y)
                                {
                                    // Both opening stages withdraw the left and right requests for
                                    // either vertical direction, so vertical drags never turn a
                                    // slice there.
                                    if (isFirstMap)
                                    {
                                        addRight = false;
                                        addLeft = false;
                                        mapRotateIng = true;
                                    }
                                    else if (isFirstMap1)
                                    {
                                        addRight = false;
                                        addLeft = false;
                                        mapRotateIng = true;
                                    }
                                    else
                                    {
                                        f = 270;
                                    }
                                }
                                else if (touchSecond.y < touchFirst.y)
                                {
                                    if (isFirstMap)
                                    {
                                        addRight = false; 
                                        addLeft = false;
                                        mapRotateIng = true;
                                    }
                                    else if (isFirstMap1)
                                    {
                                        addRight = false;
                                        addLeft = false;
                                        mapRotateIng = true;
                                    }
                                    else
                                    {
                                        f = 90;
                                    }
                                }
                            }
                        }

                        // A drag still inside the dead zone keeps the press and its start point;
                        // any other uses up the press, so no more drags in it reach here.
                        if (Math.Abs(x) <= 4f && Math.Abs(y) <= 4f)
                            isRayTrue = true;
                        else
                            touchFirst = touchSecond;
                    }
                }
        #endregion
        #region 鼠标抬起时
        if (Event.current.type == EventType.MouseUp)
        {            
            // Unfreezes the limits so Characterlimit follows the player again from the next frame,
            // and ends the press, so a later press that hits no block drags nothing.
            isBtnInteractable = true;
            isRayTrue = false;
            // markedBlock keeps the last block that was hit, even after later presses miss, so
            // every release hides that block's group again; in the opening stages the call returns
            // without changes.
            if (markedBlock != null)
            {
               
                ClickCube(markedBlock, false);
            }
        }
           
        #endregion
    }

    /// <summary>
    /// Clears the direction flags that cannot apply to a slice through block t. It only ever sets a
    /// flag false or leaves it as it was, so the result is Characterlimit's flags with more
    /// removed. Blocks are sorted by height into the inner layers (0 &lt; y &lt; 9.5 and -9.5 &lt;
    /// y &lt; 0) and the outer corners (|y| of at least 9.5), which are split by the signs of x and
    /// z. A block with y exactly 0, or on an axis, matches fewer branches and keeps more flags.
    /// </summary>
    public void GameObjectPos(Transform t)
    {
        // Upper inner layer: Down is cleared, then the z sign clears Front (z > 0) or Backward (z
        // < 0), and the x sign clears Left (x > 0) or Right (x < 0).
        if(t.position.y>0 && t.position.y <9.5f)
        {
            // Setting isTop here changes nothing; the branch only clears Front and Backward when
            // Top is allowed, so a horizontal drag turns the top slice alone.
            if (isTop)
            {
                isTop = true;
                isFront = false;
                isBackward = false;
            }
            if (isDown )
            {
                isDown = false;
            }
            if (t.position.z > 0)
            {
                if (isBackward)
                {
                    isBackward = true;
                }
                if (isFront )
                {
                    isFront = false;
                }
            }
            if (t.position.z < 0)
            {
                if (isBackward )
                {
                    isBackward = false;
                }
                if (isFront )
                {
                    isFront = true;
                }
            }
            if (t.position.x > 0)
            {
                if (isRight)
                {
                    isRight = true;
                }
                if (isLeft )
                {
                    isLeft = false;
                }
            }
            if (t.position.x < 0)
            {
                if (isRight )
                {
                    isRight = false;
                }
                if (isLeft )
                {
                    isLeft = true;
                }
            }
        }
        // Lower inner layer, mirrored: if Down is allowed, Front and Backward are cleared, Top is
        // cleared, and the x and z rules match the upper layer.
        if (t.position.y < 0 && t.position.y > -9.5f )
        {
            if(isDown )
            {
                isDown = true;
                isFront = false;
                isBackward = false;
            }
            if(isTop)
            {
                isTop = false;
            }
            if (t.position.z > 0)
            {
                if(isBackward )
                {
                    isBackward = true;
                }
                if (isFront )
                {
                    isFront = false;
                }
            }
            if (t.position.z < 0)
            {
                if (isBackward )
                {
                    isBackward = false;
                }
                if (isFront )
                {
                    isFront = true;
                }
            }
            if (t.position.x > 0)
            {
                if (isRight )
                {
                    isRight = true;
                }
                if (isLeft )
                {
                    isLeft = false;
                }
            }
            if (t.position.x < 0)
            {
                if (isRight)
                {
                    isRight = false;
                }
                if (isLeft)
                {
                    isLeft = true;
                }
            }
        }
        // Outer corner with x > 0 and z > 0: only Right and Backward can survive. With the player
        // RightUp those two are already false, so no turn is left.
        if(t.position.x >0 && t.position.z > 0 && (t.position.y >= 9.5f || t.position.y <= -9.5f))
        {
            if (isRight )
            {
                isRight = true;
            }
            if (isBackward )
            {
                isBackward = true;
            }
            if (isLeft )
            {
                isLeft = false;
            }
            if (isFront)
            {
                isFront = false;
            }
            if (isTop)
            {
                isTop = false;
            }
            if (isDown )
            {
                isDown = false;
            }
            
        }
        // Outer corner with x > 0 and z < 0: only Right and Front can survive.
        if (t.position.x > 0 && t.position.z < 0 && (t.position.y >= 9.5f || t.position.y <= -9.5f))
        {
            if (isRight)
            {
                isRight = true;
            }
            if (isBackward )
            {
                isBackward = false;
            }
            if (isLeft )
            {
                isLeft = false;
            }
            if (isFront )
            {
                isFront = true;
            }
            if (isTop)
            {
                isTop = false;
            }
            if (isDown )
            {
                isDown = false;
            }
            
        }
        // Outer corner with x < 0 and z < 0: only Left and Front can survive.
        if (t.position.x < 0 && t.position.z < 0 && (t.position.y >= 9.5f || t.position.y <= -9.5f))
        {
            if (isRight)
            {
                isRight = false;
            }
            if (isBackward)
            {
                isBackward = false;
            }
            if (isLeft)
            {
                isLeft = true;
            }
            if (isFront)
            {
                isFront = true;
            }
            if (isTop)
            {
                isTop = false;
            }
            if (isDown )
            {
                isDown = false;
            }
           
        }
        // Outer corner with x < 0 and z > 0: only Left and Backward can survive.
        if (t.position.x < 0 && t.position.z > 0 && (t.position.y >= 9.5f || t.position.y <= -9.5f))
        {
            if (isRight )
            {
                isRight = false;
            }
            if (isBackward)
            {
                isBackward = true;
            }
            if (isLeft )
            {
                isLeft = true;
            }
            if (isFront )
            {
                isFront = false;
            }
            if (isTop)
            {
                isTop = false;
            }
            if (isDown )
            {
                isDown = false;
            }          
        }      
    }
}
