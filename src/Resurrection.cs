/*
 * Handles game over and revive. GameOver shows panelOver. Resurrection1 shows a rewarded ad and
 * registers ResurrectionReward as the callback, which shows maskResurrection. Resurrection2
 * restores control and the collider and moves the player to the last checkpoint.
 */
using UnityEngine;

public class Resurrection : MonoBehaviour
{
    public GameObject panelOver;
    public GameObject maskResurrection;
    public Animator animator;
    public PlayControl2 playControl2;
    public GameObject player;
    public GameObject p;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GameOver()
    {
        panelOver.SetActive(true);
        Time.timeScale = 1;
    }

    public void Resurrection1()
    {
        Example._Example.ShowRewardAd();
        Example._Example.AdvertisingDelegate = ResurrectionReward;
    }
    public void ResurrectionReward()
    {
        Time.timeScale = 1;
        maskResurrection.SetActive(true);
    }

    public void Resurrection2()
    {
        playControl2.playerState = PlayerState.ps_external;
        playControl2.direction = Direction.none;
        playControl2.enabled = true;
        player.GetComponent<BoxCollider>().enabled = true;
        // The checkpoint is the static position that ResurrectionPoints records when a layer 13
        // object leaves its trigger. It stays at Vector3.zero if none has been recorded yet.
        player.transform.position = ResurrectionPoints.PlayerResurrectionPoints;
        maskResurrection.SetActive(false);
        p.SetActive(false);
    }
}
