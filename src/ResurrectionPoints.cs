using UnityEngine;

/// <summary>
/// Checkpoint trigger; the position is static, so one value is shared by all checkpoints.
/// </summary>
public class ResurrectionPoints : MonoBehaviour
{
    public static Vector3 PlayerResurrectionPoints;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == 13)
        {
            // Records the position on exit, so the respawn point lies at the edge of the zone.
            PlayerResurrectionPoints = other.transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
