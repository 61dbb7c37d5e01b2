/*
 * Plays the assigned clip at half volume when a layer-13 collider stops touching this object. It
 * then disables the BoxCollider, so later collisions no longer trigger it.
 */
using UnityEngine;

public class Shikuai : MonoBehaviour
{
    public AudioSource music;
    public AudioClip shikuai;
    void Start()
    {
        // Replaces any AudioSource assigned in the inspector with this object's own.
        music = transform.GetComponent<AudioSource>();
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.layer == 13)
        {
            music.clip=shikuai;
            music.volume = 0.5f;
            music.Play();
            transform.GetComponent<BoxCollider>().enabled = false;
        }
    }
    void Update()
    {

    }

}
