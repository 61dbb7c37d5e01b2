using UnityEngine;

public class DieTrigger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // Any collider on layer 13 is treated as the player and must carry PlayerControl.
        if(other.gameObject.layer == 13){
            other.transform.GetComponent<PlayerControl>().PlayerDeath();
        }
    }
}
