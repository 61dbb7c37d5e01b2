/*
 * When an object named Player enters the trigger, this spawns an effect, enables ShakeCamera on
 * the player's parent, suspends the player, plays a sound, and swaps in the C2 mesh as a solid
 * collider. Update then counts two seconds of shaking. After that it stops the shake, plays the
 * explosion clip, activates the fractured object and its Boom, hides wall_down, and releases the
 * player. A layer-13 collider leaving contact destroys the spawned effect.
 */
using UnityEngine;

public class SwitchOn : MonoBehaviour
{
    public Transform player;
    public GameObject FracturedObject;
    public GameObject wall_down;
    public float shakecubecd = 0;
    public bool isOnShake = false;
    public PlayerControl PlayerControl;
    public GameObject chosenEffect;
    public GameObject effectPlayer;
    public GameObject C2Go;
    public Mesh C2;
    public AudioSource music;
    void Start()
    {
        PlayerControl=player.GetComponent<PlayerControl>();
        // Read once at startup; OnTriggerEnter later assigns it to both the MeshFilter and the
        // MeshCollider.
        C2=C2Go.GetComponent<MeshFilter>().mesh;
    }


    void Update()
    {
        if (isOnShake)
        {
            // ShakeCube returns true when the accumulated time reaches 2 seconds. At 60 fps that
            // is roughly the 120th frame.
            if (ShakeCube(2))
            {
                this.music.clip = PlayerControl.shikuaiboomMusic;
                this.music.volume = 1f;
                this.music.Play();
                this.FracturedObject.SetActive(true);
                wall_down.SetActive(false);
                PlayerControl.PlayerStateSuspended = false;
                FracturedObject.transform.GetComponent<Boom>().isON = true;
                // Clearing the flag stops further ShakeCube calls, so this finishing sequence runs
                // once per activation.
                isOnShake=false;
            }
            else
            {

            }
        }
    }
    //摇晃立方体2s关闭脚本
    public bool ShakeCube(float cd)
    {
        // The timer accumulates across frames and resets to 0 on success, so the next activation
        // counts from zero.
        this.shakecubecd += Time.deltaTime;
        if (shakecubecd >= cd)
        {
            player.parent.GetComponent<ShakeCamera>().enabled = false;
            this.shakecubecd = 0;
            return true;
        }
        else
        {
            return false;
        }
    }
    public void PlayEffect()
    {
        // The effect spawns at this transform and is parented so it moves with the switch. Its
        // reference is kept so OnCollisionExit can destroy it.
        effectPlayer=GameObject.Instantiate(chosenEffect,this.transform.position,this.transform.rotation);
        effectPlayer.transform.position=this.transform.position;
        effectPlayer.transform.parent=this.transform;
    }
        void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.layer == 13)
        {
            if(effectPlayer!=null)
            {
                Destroy(effectPlayer);
            }
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Player")
        {
            PlayEffect();
            // ShakeCamera stays enabled until ShakeCube disables it when time runs out.
            player.parent.GetComponent<ShakeCamera>().enabled = true;
            isOnShake = true;
            PlayerControl.PlayerStateSuspended = true;
            this.PlayerControl.music.clip = this.PlayerControl.caijiguanMusic;
            this.PlayerControl.music.volume = 1f;
            this.PlayerControl.music.Play();
            // Swapping in C2 and turning off isTrigger makes the switch solid. After activation it
            // reacts to physical collisions, including OnCollisionExit, instead of trigger
            // entries.
            transform.gameObject.GetComponent<MeshFilter>().mesh = C2;
            transform.gameObject.GetComponent<MeshCollider>().sharedMesh = C2;
            transform.GetComponent<MeshCollider>().isTrigger = false;
        }
    }
}
