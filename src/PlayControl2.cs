using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player of the cube-map levels. A swipe sets direction, and Update walks the player that way
/// in world axes while playerSuspended is true. It also holds the six slice pivots of the map and
/// sorts blocks onto them for MapControl's turns.
/// </summary>
public class PlayControl2 : MonoBehaviour
{
    /// <summary>
    /// True lets the player walk, false holds it, as every caller uses it.
    /// </summary>
    public bool playerSuspended = true;
    public Direction direction = Direction.none;
    public PlayerState playerState = PlayerState.ps_external;
    public blessingBuff playerBuff = blessingBuff.None;
    /// <summary>
    /// Whether this level's map fragment has been taken.
    /// </summary>
    public bool isGetMap = false;
    /// <summary>
    /// Walking speed in world units per second.
    /// </summary>
    public float moveSpeed = 4f;
    public Animator xiaonvhai;

    // Hint panel and its text.
    public GameObject PromptPanel;
    public Text text;

    /// <summary>
    /// The scene's game-over handler; death opens its panel through GameOver.
    /// </summary>
    public Resurrection resurrection;

    // Pivots of the map's six slices.
    public GameObject Right_gameall;
    public GameObject Left_gameall;
    public GameObject Top_gameall;
    public GameObject Down_gameall;
    public GameObject Front_gameall;
    public GameObject Backward_gameall;
    /// <summary>
    /// Holds the map's blocks between turns.
    /// </summary>
    public Transform parentTransform;
    public List<Transform> RightList = new List<Transform>();
    public List<Transform> LeftList = new List<Transform>();
    public List<Transform> TopList = new List<Transform>();
    public List<Transform> DownList = new List<Transform>();
    public List<Transform> FrontList = new List<Transform>();
    public List<Transform> BackwardList = new List<Transform>();
    /// <summary>
    /// Share of the remaining angle a turn closes each frame.
    /// </summary>
    public float rotateSpeed = 0.1f;

    // Press point of the swipe, IMGUI coordinates.
    Vector2 touchFirst = Vector2.zero;
    // Way walked on the last frame, none while standing.
    Direction walkingDirection = Direction.none;
    // The scene's map, whose rotate mode keeps drags from walking the player.
    MapControl mapControl;

    void Awake()
    {
        if (xiaonvhai == null)
        {
            xiaonvhai = GetComponent<Animator>();
        }
    }

    void Start()
    {
        mapControl = FindObjectOfType<MapControl>();
    }

    void Update()
    {
        Direction walking = Direction.none;
        if (playerSuspended && direction != Direction.none && direction != Direction.fall)
        {
            walking = direction;
        }
        // As in PlayerControl, the animator is written only when the walk starts, turns or stops.
        if (walking != walkingDirection)
        {
            PlayerControl.SetWalk(xiaonvhai, walking != Direction.none);
            walkingDirection = walking;
        }
        if (walking == Direction.none)
        {
            return;
        }
        Vector3 way = PlayerControl.WalkVector(walking);
        transform.LookAt(transform.position + way);
        transform.position += way * moveSpeed * Time.deltaTime;
    }

    /// <summary>
    /// A press and drag sets direction, except in rotate mode, where a drag turns the map's slices.
    /// </summary>
    private void OnGUI()
    {
        if (mapControl != null && mapControl.MapRotateState)
        {
            return;
        }
        PlayerControl.ReadSwipe(ref touchFirst, ref direction);
    }

    /// <summary>
    /// Touching the level's map fragment takes it: isGetMap is set, 1 is saved under the
    /// fragment's name for MapFragmentsLoad, and the fragment flies to its counter.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        UIHeart fragment = other.GetComponent<UIHeart>();
        if (fragment != null)
        {
            isGetMap = true;
            PlayerPrefs.SetInt(other.name, 1);
            fragment.PingTuMove();
        }
    }

    /// <summary>
    /// Killed by a trap.
    /// </summary>
    public void PlayerDeath()
    {
        Die();
    }

    /// <summary>
    /// Killed by a monster.
    /// </summary>
    public void PlayerDeath1()
    {
        Die();
    }

    /// <summary>
    /// The player stops, its BoxCollider and this controller switch off, and the game-over panel
    /// opens. Resurrection.Resurrection2 switches both back on.
    /// </summary>
    void Die()
    {
        direction = Direction.none;
        walkingDirection = Direction.none;
        PlayerControl.SetWalk(xiaonvhai, false);
        BoxCollider box = GetComponent<BoxCollider>();
        if (box != null)
        {
            box.enabled = false;
        }
        enabled = false;
        if (resurrection != null)
        {
            resurrection.GameOver();
        }
    }

    // A block goes onto a slice's pivot when its world position lies on that slice's side, the
    // same sides MapControl's quadrant rules use. Reparenting keeps the block's world pose.
    public void Right_gameallAdd(Transform t)
    {
        AddToSlice(t, t.position.x > 0, Right_gameall, RightList);
    }

    public void Left_gameallAdd(Transform t)
    {
        AddToSlice(t, t.position.x < 0, Left_gameall, LeftList);
    }

    public void Top_gameallAdd(Transform t)
    {
        AddToSlice(t, t.position.y > 0, Top_gameall, TopList);
    }

    public void Down_gameallAdd(Transform t)
    {
        AddToSlice(t, t.position.y < 0, Down_gameall, DownList);
    }

    public void Front_gameallAdd(Transform t)
    {
        AddToSlice(t, t.position.z < 0, Front_gameall, FrontList);
    }

    public void Backward_gameallAdd(Transform t)
    {
        AddToSlice(t, t.position.z > 0, Backward_gameall, BackwardList);
    }

    void AddToSlice(Transform t, bool onSide, GameObject pivot, List<Transform> list)
    {
        if (onSide)
        {
            t.parent = pivot.transform;
            list.Add(t);
        }
    }
}
