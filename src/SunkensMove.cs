using DG.Tweening;
using Obberel;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Spike trap that rises, drops, and then waits, looping forever.
/// </summary>
public class SunkensMove : MonoBehaviour
{
    public float time;
    public Vector3 distanceV3;

    public Transform t;

    public float waitTime;

    public PlayControl2 playControl2;

    public void SunkensUp()
    {
        // Up and down use relative moves, so the trap must finish each leg before the next one
        // starts or it drifts.
        t.DOLocalMove(t.localPosition + distanceV3, 0.35f).OnComplete(SunkensDown);
    }

    public void SunkensDown()
    {
        t.DOLocalMove(t.localPosition - distanceV3, 0.35f).OnComplete(SunkensWait);
    }

    public void SunkensWait()
    {
        // Tweening to the current position holds the trap still for time seconds.
        t.DOLocalMove(t.localPosition , time).OnComplete(SunkensUp);
    }

    public void SunkensStartWait()
    {
        // The first delay uses waitTime, which lets traps start out of step.
        t.DOLocalMove(t.localPosition, waitTime).OnComplete(SunkensUp);
    }

    // Start is called before the first frame update
    void Start()
    {
        SunkensStartWait();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 13)
        {
            // Assumes the scene name is at least 12 characters long; the part after the first 12
            // goes into the event name.
            AppLogger.onEvent(SceneManager.GetActiveScene().name.Substring(12, SceneManager.GetActiveScene().name.Length - 12) + "/被刺死", "@last");
            playControl2 = other.transform.GetComponent<PlayControl2>();
            playControl2.PlayerDeath();
        }
    }
    // Update is called once per frame
    void Update()
    {

    }




}
