using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The player of the cube-room levels. A swipe sets direction, and Update walks the player that
/// way until the direction is cleared. The other scripts of the rooms hold it with
/// PlayerStateSuspended while they run their sequences, and read its flags, clips and wall lists.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// True holds the player: Update does not walk it, and isWalk goes off until it walks again.
    /// </summary>
    public bool PlayerStateSuspended = false;
    public Direction direction = Direction.none;
    /// <summary>
    /// The way the player last walked; clearing direction leaves it, the rooms' scripts clear it.
    /// </summary>
    public Direction lastDirection = Direction.none;
    public PlayerState playerState = PlayerState.ps_external;
    /// <summary>
    /// Walking speed in units per second of the parent's space.
    /// </summary>
    public float moveSpeed = 4f;

    // The girl's animator (isWalk).
    public Animator xiaonvhai;
    // The player's own sound source and the clips the rooms' scripts play on it.
    public AudioSource music;
    public AudioClip rotateMusic;
    public AudioClip doorMusic;
    public AudioClip caijiguanMusic;
    public AudioClip moveMusic;
    public AudioClip move1Music;
    public AudioClip elevator_00Music;
    public AudioClip elevator_01Music;
    public AudioClip shikuaiboomMusic;
    public Rigidbody PlayerRigidbody;
    // Scroll hint that the cube turns hide and show.
    public GameObject Tuowei;

    // Camera flags read by CameraManager.
    public bool CameraMoveAll = false;
    public bool CameraMoveAllReturn = false;
    public bool CameraMoveTerminue_top = false;
    public bool IST1 = false;
    public bool IST1_00 = false;
    public bool IST2 = false;
    public bool IST2_00 = false;

    // Sink into a room after a fall-in door.
    public bool DeclineState = false;
    public PlayerDeclineState playerDeclineState = PlayerDeclineState.None;
    public float PlayerDeclineSpeed = 1f;
    public bool playerExitState = false;
    public bool ISRightUp = false;

    // Walls of the rooms, faded with ChangeShade.
    public List<GameObject> wall_Top = new List<GameObject>();
    public List<GameObject> wall_Front = new List<GameObject>();
    public List<GameObject> wall_Left = new List<GameObject>();
    public List<GameObject> wall_Backward = new List<GameObject>();
    // Effect boxes on the room walls.
    public List<GameObject> wall_box_top = new List<GameObject>();
    public List<GameObject> wall_box_left = new List<GameObject>();
    public List<GameObject> wall_box_forward = new List<GameObject>();
    public List<GameObject> wall_box_backward = new List<GameObject>();
    public List<GameObject> wall_box_down = new List<GameObject>();
    public List<GameObject> wall_box_right = new List<GameObject>();

    // Press point of the swipe, IMGUI coordinates.
    Vector2 touchFirst = Vector2.zero;
    // Parent at Start, restored by SpringEnd.
    Transform startParent;
    // Way walked on the last frame, none while standing.
    Direction walkingDirection = Direction.none;

    void Awake()
    {
        // Awake runs even while this script starts disabled, so the callers that use the sound
        // or the body before the player is handed control find them.
        if (music == null)
        {
            music = GetComponent<AudioSource>();
        }
        if (PlayerRigidbody == null)
        {
            PlayerRigidbody = GetComponent<Rigidbody>();
        }
        if (xiaonvhai == null)
        {
            xiaonvhai = GetComponent<Animator>();
        }
    }

    void Start()
    {
        // SpringEnd puts the player back under this parent after the spring ride.
        startParent = transform.parent;
    }

    void Update()
    {
        Direction walking = Direction.none;
        if (!PlayerStateSuspended && IsWalkDirection(direction))
        {
            walking = direction;
        }
        // The animator is written only when the walk starts, turns or stops, so a JumpTrigger
        // that clears isWalk mid-walk is not undone on the next frame.
        if (walking != walkingDirection)
        {
            SetWalk(xiaonvhai, walking != Direction.none);
            walkingDirection = walking;
        }
        if (walking == Direction.none)
        {
            return;
        }
        lastDirection = walking;
        // The way is a screen direction (the camera does not turn), taken into the parent's
        // space, so the player stays on the cube while the cube turns under it.
        Vector3 way = WalkVector(walking);
        transform.LookAt(transform.position + way);
        Vector3 step = way * moveSpeed * Time.deltaTime;
        if (transform.parent != null)
        {
            transform.localPosition += transform.parent.InverseTransformDirection(step);
        }
        else
        {
            transform.position += step;
        }
    }

    /// <summary>
    /// A press and drag sets direction.
    /// </summary>
    private void OnGUI()
    {
        ReadSwipe(ref touchFirst, ref direction);
    }

    /// <summary>
    /// Handles one IMGUI event of a press and drag: the press is the start point, and each drag
    /// step that reads as a swipe sets direction. The next step is measured from the last one.
    /// </summary>
    public static void ReadSwipe(ref Vector2 touchFirst, ref Direction direction)
    {
        switch (Event.current.type)
        {
            case EventType.MouseDown:
                touchFirst = Event.current.mousePosition;
                break;
            case EventType.MouseDrag:
                Vector2 touchSecond = Event.current.mousePosition;
                Direction swipe = SwipeDirection(touchFirst, touchSecond);
                if (swipe != Direction.none)
                {
                    direction = swipe;
                }
                touchFirst = touchSecond;
                break;
        }
    }

    /// <summary>
    /// Reads one drag step the way MapMove and BookMove do: the larger axis wins (ties count as
    /// horizontal) and it must exceed 3 pixels. IMGUI y grows downward, so a drag up the screen
    /// is top.
    /// </summary>
    public static Direction SwipeDirection(Vector2 first, Vector2 second)
    {
        Vector2 value = second - first;
        if (Mathf.Abs(value.x) >= Mathf.Abs(value.y))
        {
            if (Mathf.Abs(value.x) > 3)
            {
                return value.x > 0 ? Direction.right : Direction.left;
            }
        }
        else if (Mathf.Abs(value.y) > 3)
        {
            return value.y > 0 ? Direction.down : Direction.top;
        }
        return Direction.none;
    }

    /// <summary>
    /// World direction of a walk: right +x, left -x, top +z (away from the camera), down -z.
    /// Zero for none and fall.
    /// </summary>
    public static Vector3 WalkVector(Direction way)
    {
        switch (way)
        {
            case Direction.left:
                return new Vector3(-1, 0, 0);
            case Direction.right:
                return new Vector3(1, 0, 0);
            case Direction.top:
                return new Vector3(0, 0, 1);
            case Direction.down:
                return new Vector3(0, 0, -1);
            default:
                return Vector3.zero;
        }
    }

    static bool IsWalkDirection(Direction way)
    {
        return way == Direction.left || way == Direction.right || way == Direction.top || way == Direction.down;
    }

    public static void SetWalk(Animator animator, bool isWalk)
    {
        if (animator != null && animator.GetBool("isWalk") != isWalk)
        {
            animator.SetBool("isWalk", isWalk);
        }
    }

    /// <summary>
    /// Walking into the fall trigger of an open fall-in door: the player sinks with gravity and
    /// its collider off, and that door's IsTerminus_2 stages take it into the room, where the
    /// last stage gives both back and clears DeclineState.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        Terminus_Fall top = FindObjectOfType<Terminus_Fall>();
        Terminus_Fall_Backward backward = FindObjectOfType<Terminus_Fall_Backward>();
        Terminus_Fall_Left left = FindObjectOfType<Terminus_Fall_Left>();
        if (top != null && top.FallTrigger_Top == other.transform)
        {
            FallIn();
            top.IsTerminus_2 = true;
        }
        else if (backward != null && backward.FallTrigger_Backward == other.transform)
        {
            FallIn();
            backward.IsTerminus_2 = true;
        }
        else if (left != null && left.FallTrigger_Left == other.transform)
        {
            FallIn();
            left.IsTerminus_2 = true;
        }
    }

    void FallIn()
    {
        DeclineState = true;
        PlayerRigidbody.useGravity = false;
        GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Sends the player back to the last checkpoint it walked out of, standing still.
    /// </summary>
    public void PlayerDeath()
    {
        transform.position = ResurrectionPoints.PlayerResurrectionPoints;
        direction = Direction.none;
        lastDirection = Direction.none;
        if (PlayerRigidbody != null)
        {
            PlayerRigidbody.velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Called by PlayerTempParent when the spring ride ends: the player goes back under the parent
    /// it had at Start, keeping where it landed, falls under gravity again and is free.
    /// </summary>
    public void SpringEnd()
    {
        transform.parent = startParent;
        if (PlayerRigidbody != null)
        {
            PlayerRigidbody.useGravity = true;
        }
        PlayerStateSuspended = false;
        direction = Direction.none;
        lastDirection = Direction.none;
    }

    /// <summary>
    /// Fades the alpha of every material of the wall's renderer to alpha over 1/speed seconds.
    /// </summary>
    public void ChangeShade(GameObject wall, float alpha, float speed)
    {
        Renderer wallRenderer = wall.GetComponent<Renderer>();
        if (wallRenderer == null)
        {
            return;
        }
        float duration = speed > 0 ? 1f / speed : 0f;
        // materials gives this renderer its own copies, so other walls sharing them keep theirs.
        foreach (Material material in wallRenderer.materials)
        {
            material.DOFade(alpha, duration);
        }
    }

    /// <summary>
    /// Eases t's local position toward target by Time.deltaTime * speed of the gap, like the
    /// GrowGameObject helpers of the Terminus scripts.
    /// </summary>
    public void GrowGameObjectLocal(Transform t, Vector3 target, float speed)
    {
        t.localPosition = Vector3.Lerp(t.localPosition, target, Time.deltaTime * speed);
    }
}
