/*
 * Carries the layer-13 player up on this lift, then lowers the lift to local y -7.6 once the
 * player leaves. A collision parents the player to the lift and starts a chain of flags that
 * Update walks through in order: close the doors (children move to local z 0.2), raise the lift to
 * local y 6.15, open the doors (z 0.04), then move the player to the lift's grandparent. Each
 * stage eases with GrowGameObject, fades the AudioSource, and snaps to its target once within a
 * tolerance before the next stage starts.
 */
using UnityEngine;

public class Elevator_External : MonoBehaviour
{
    public int timeCd;

    public float moveSpeed = 0.01f;
    public float direction = 1;
    public bool isPlayerOn = false;
    private bool isPlayerOn_1 = false;
    private bool isPlayerOn_2 = false;
    private bool isPlayerOut = false;
    public Vector3 directionVector3;
    public Transform player;
    public PlayerControl playerControl;
    public AudioSource music;


    // Start is called before the first frame update
    void Start()
    {
        // player must be assigned in the Inspector, and the sound source comes from this same
        // GameObject; both must exist before the first collision.
        playerControl = player.GetComponent<PlayerControl>();
        music = transform.GetComponent<AudioSource>();
    }

    //升降机的运动
    void Update()
    {

        if (isPlayerOn)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                // This fade sits inside the child loop, so it runs once per child each frame, and
                // each call keeps 99% of the current volume.
                music.volume = Mathf.Lerp(music.volume, 0, 0.01f);

                if (transform.GetChild(i).gameObject.layer != 13)
                {
                    GrowGameObject(transform.GetChild(i), new Vector3(transform.GetChild(i).localPosition.x, transform.GetChild(i).localPosition.y, 0.2f), moveSpeed);

                    // Lerp only approaches its target, so this 0.03 tolerance is what ends the
                    // stage; the first door to reach it snaps into place and advances the state.
                    if (Mathf.Abs(transform.GetChild(i).localPosition.z - 0.2f) < 0.03f)
                    {
                        music.clip = playerControl.elevator_01Music;
                        music.volume = 1;
                        music.Play();

                        transform.GetChild(i).localPosition = new Vector3(transform.GetChild(i).localPosition.x, transform.GetChild(i).localPosition.y, 0.2f);
                        isPlayerOn = false;
                        isPlayerOn_1 = true;
                    }
                }
            }
        }

        if (isPlayerOn_1)
        {
            music.volume = Mathf.Lerp(music.volume, 0, 0.01f);

            GrowGameObject(transform, new Vector3(transform.localPosition.x, 6.15f, transform.localPosition.z), moveSpeed);

            // Within 0.3 units of 6.15 the lift snaps to the top, switches back to
            // elevator_00Music and starts opening the doors.
            if (Mathf.Abs(transform.localPosition.y - 6.15f) <= 0.3f)
            {
                music.clip = playerControl.elevator_00Music;
                music.volume = 1;
                music.Play();

                transform.localPosition = new Vector3(transform.localPosition.x, 6.15f, transform.localPosition.z);
                isPlayerOn_1 = false;
                isPlayerOn_2 = true;
            }
        }

        if (isPlayerOn_2)
        {
            music.volume = Mathf.Lerp(music.volume, 0, 0.01f);

            for (int i = 0; i < transform.childCount; i++)
            {
                // As when closing, only the doors move; the layer-13 player stays where it stands.
                if (transform.GetChild(i).gameObject.layer == 13)
                {
                    continue;
                }

                GrowGameObject(transform.GetChild(i), new Vector3(transform.GetChild(i).localPosition.x, transform.GetChild(i).localPosition.y, 0.04f), moveSpeed);

                if (Mathf.Abs(transform.GetChild(i).localPosition.z - 0.04f) < 0.01f)
                {
                    music.Stop();
                    transform.GetChild(i).localPosition = new Vector3(transform.GetChild(i).localPosition.x, transform.GetChild(i).localPosition.y, 0.04f);
                    isPlayerOn_2 = false;
                    playerControl.PlayerStateSuspended = false;
                    // Moves the player to the lift's grandparent so it no longer rides with the
                    // lift; the lift must sit at least two levels deep in the hierarchy.
                    player.parent = transform.parent.parent;
                }
            }
        }

        if (isPlayerOut)
        {
            music.volume = Mathf.Lerp(music.volume, 0, 0.01f);

            GrowGameObject(transform, new Vector3(transform.localPosition.x, -7.6f, transform.localPosition.z), moveSpeed);

            // Adding 7.6 gives the distance to -7.6; for example, y = -7.55 gives 0.05, which is
            // inside the 0.1 tolerance, so the lift snaps down.
            if (Mathf.Abs(transform.localPosition.y + 7.6f) <= 0.1f)
            {
                music.Stop();
                transform.localPosition = new Vector3(transform.localPosition.x, -7.6f, transform.localPosition.z);
                isPlayerOut = false;
            }
        }
    }


    /// <summary>
    /// Each frame, moves t by the fraction Time.deltaTime * moveSpeed of the remaining gap; with
    /// moveSpeed 2 and a 0.02 s frame that is 4%, so the gap shrinks but never closes, and every
    /// caller snaps at a tolerance instead.
    /// </summary>
    public void GrowGameObject(Transform t, Vector3 target, float moveSpeed)
    {
        t.localPosition = Vector3.Lerp(t.localPosition, target, Time.deltaTime * moveSpeed);

    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == 13)
        {
            playerControl.direction = Direction.none;

            collision.transform.parent = transform;
            playerControl.PlayerStateSuspended = true;
            isPlayerOn = true;
            // Clearing isPlayerOut stops any descent still in progress when the player steps back
            // on.
            isPlayerOut = false;

            music.clip = playerControl.elevator_00Music;
            music.volume = 1;
            music.Play();
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.layer == 13)
        {

            isPlayerOut = true;

            music.clip = playerControl.elevator_01Music;
            music.volume = 1;
            music.Play();

        }
    }

}
