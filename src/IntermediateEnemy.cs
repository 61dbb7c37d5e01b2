using UnityEngine;
using UnityEngine.SceneManagement;

public class IntermediateEnemy : MonoBehaviour
{
  public  PlayControl2 playControl2;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 13)
        {
            playControl2 = other.transform.GetComponent<PlayControl2>();
            // Death is triggered before the event is logged. The log needs a scene name of at
            // least 12 characters.
            playControl2.PlayerDeath1();
            Obberel.AppLogger.onEvent(SceneManager.GetActiveScene().name.Substring(12, SceneManager.GetActiveScene().name.Length - 12) + "/被怪杀死", "@last");
        }


        // This check is independent of the one above. A layer 4 contact destroys the parent, which
        // removes the whole enemy.
        if (other.gameObject.layer == 4)
        {
            Destroy(this.transform.parent.gameObject);
        }
    }
}
