using UnityEngine;
using UnityEngine.SceneManagement;

public class FireTrrigr : MonoBehaviour
{
    public PlayControl2 playControl2;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 13)
        {
            playControl2 = other.transform.GetComponent<PlayControl2>();
            // The Fire buff makes the player immune to this trap.
            if(playControl2.playerBuff!=blessingBuff.Fire)
            {

                // Substring drops the first 12 characters of the scene name. A name shorter than
                // 12 throws ArgumentOutOfRangeException before PlayerDeath runs.
                Obberel.AppLogger.onEvent(SceneManager.GetActiveScene().name.Substring(12, SceneManager.GetActiveScene().name.Length-12) + "/被烧死", "@last");
                playControl2.PlayerDeath();
            }
           
        }
    }
}
