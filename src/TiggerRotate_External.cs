/*
 * Turns the cube carrying the player to a fixed yaw when the player enters one of the named
 * external triggers. OnTriggerEnter handles one entry at a time: it returns while a face is
 * recorded, and for the forward, right, left and backward triggers also when the cube's yaw
 * already matches that face. An accepted entry stores the player, its PlayerControl and its parent
 * as Cube, suspends the player, clears its directions, starts the rotate clip at full volume and
 * sets isQ. Update then lerps Cube 3% per frame toward the yaw and fades the music. Within 1
 * degree it snaps, stops the clip, shows tuowei again and releases the player; OnTriggerExit
 * clears the face unless a turn is running.
 */
using UnityEngine;

public class TiggerRotate_External : MonoBehaviour
{
    public float speed = 10;
    public bool isQ = false;
    public Transform Cube;
    public Transform Player;
    public PlayerControl pc;

    public GameObject tuowei;

    public enum CubeTigger
    {
        None,
        ForwardTigger,
        TopTigger,
        DownTigger,
        RightTigger,
        LeftTigger,
        BackwardTiggere
    }
    /// <summary>
    /// Face of the turn under way, or of the last entry; only None lets OnTriggerEnter accept a new
    /// one.
    /// </summary>
    public CubeTigger cubeTigger = CubeTigger.None;

    /// <summary>
    /// Runs after the inspector's serialized value is applied, so a saved face cannot block the
    /// first entry.
    /// </summary>
    private void Start() {
        cubeTigger = CubeTigger.None;
    }

    private void Update()
    {
        if (isQ)
        {
            // Hidden on every frame of a turn; the single SetActive(true) at the finish lasts
            // because isQ is cleared in the same step.
            tuowei.SetActive(false);
            switch (cubeTigger)
            {
                case CubeTigger.ForwardTigger:
                        // Yaw reads back in 0–360, so a target of 0 is approached either from
                        // below 360 or from above 0. From 270, 359.5 finishes through the upper
                        // branch; from 90, 0.8 finishes through the lower one.
                        Cube.rotation = Quaternion.Lerp(Quaternion.Euler(Cube.localEulerAngles.x,Cube.localEulerAngles.y,Cube.localEulerAngles.z), Quaternion.Euler(0,0,0), 0.03f);
                        // Removes 2% of the current volume per frame; Stop at the finish ends it
                        // at whatever level it has reached.
                        pc.music.volume = Mathf.Lerp(pc.music.volume, 0, 0.02f);
                        if(Cube.localEulerAngles.y > 270){
                            if(Mathf.Abs(Cube.localEulerAngles.y - 360) <= 1){
                                pc.music.Stop();
                                Cube.transform.localEulerAngles = new Vector3(0,0,0);
                                isQ = false;
                                tuowei.SetActive(true);
                                pc.PlayerStateSuspended = false;
                                pc.direction = Direction.none;
                                pc.lastDirection = Direction.none;
                            }
                        }else if(Cube.localEulerAngles.y < 90){
                            if(Mathf.Abs(Cube.localEulerAngles.y - 0) <= 1){
                                pc.music.Stop();
                                Cube.transform.localEulerAngles = new Vector3(0,0,0);
                                isQ = false;
                                tuowei.SetActive(true);
                                pc.PlayerStateSuspended = false;
                                pc.direction = Direction.none;
                                pc.lastDirection = Direction.none;
                            }
                        }
                    break;
                case CubeTigger.TopTigger:
                    break;
                case CubeTigger.DownTigger:
                        // This case eases the player to local (14.5,-15.52) but, unlike the
                        // others, neither pivots nor releases it.
                        pc.music.volume = Mathf.Lerp(pc.music.volume, 0, 0.02f);
                        Cube.rotation = Quaternion.Lerp(Quaternion.Euler(Cube.localEulerAngles.x,Cube.localEulerAngles.y,Cube.localEulerAngles.z), Quaternion.Euler(-180,0,0), 0.03f);
                        if(Mathf.Abs(Cube.localEulerAngles.z - 180) <= 1){
                            pc.music.Stop();
                            Cube.transform.localEulerAngles = new Vector3(0,180,180);
                            isQ = false;
                            tuowei.SetActive(true);
                        }
                        Player.localPosition = Vector3.Lerp(Player.localPosition, new Vector3(14.5f,-15.52f,Player.localPosition.z),0.02f);
                        pc.direction = Direction.none;
                        pc.lastDirection = Direction.none;
                    break;
                case CubeTigger.RightTigger:
                        pc.music.volume = Mathf.Lerp(pc.music.volume, 0, 0.02f);
                        // Right, left and backward share one pattern with yaw targets of 90, 270
                        // and 180, each snapped exactly as a world rotation.
                        Cube.rotation = Quaternion.Lerp(Quaternion.Euler(Cube.localEulerAngles.x,Cube.localEulerAngles.y,Cube.localEulerAngles.z), Quaternion.Euler(0,90,0), 0.03f);
                        if(Mathf.Abs(Cube.localEulerAngles.y - 90) <= 1){
                            pc.music.Stop();
                            pc.lastDirection = Direction.none;
                            Cube.rotation = Quaternion.Euler(0,90,0);
                            isQ = false;
                            pc.PlayerStateSuspended = false;
                            tuowei.SetActive(true);
                            pc.direction = Direction.none;
                            pc.lastDirection = Direction.none;
                        }
                    break;
                case CubeTigger.LeftTigger:
                        pc.music.volume = Mathf.Lerp(pc.music.volume, 0, 0.02f);
                        Cube.rotation = Quaternion.Lerp(Quaternion.Euler(Cube.localEulerAngles.x,Cube.localEulerAngles.y,Cube.localEulerAngles.z), Quaternion.Euler(0,270,0), 0.03f);
                        if(Mathf.Abs(Cube.localEulerAngles.y - 270) <= 1){
                            pc.music.Stop();
                            pc.lastDirection = Direction.none;
                            Cube.rotation = Quaternion.Euler(0,270,0);
                            isQ = false;
                            pc.PlayerStateSuspended = false;
                            tuowei.SetActive(true);
                            pc.direction = Direction.none;
                            pc.lastDirection = Direction.none;
                        }
                    break;
                case CubeTigger.BackwardTiggere:
                        pc.music.volume = Mathf.Lerp(pc.music.volume, 0, 0.02f);
                        Cube.rotation = Quaternion.Lerp(Quaternion.Euler(Cube.localEulerAngles.x,Cube.localEulerAngles.y,Cube.localEulerAngles.z), Quaternion.Euler(0,180,0), 0.03f);
                        if(Mathf.Abs(Cube.localEulerAngles.y - 180) <= 1){
                            pc.music.Stop();
                            pc.lastDirection = Direction.none;
                            Cube.rotation = Quaternion.Euler(0,180,0);
                            isQ = false;
                            pc.PlayerStateSuspended = false;
                            tuowei.SetActive(true);
                            pc.direction = Direction.none;
                            pc.lastDirection = Direction.none;
                        }
                    break;
            }

        }


    }

    private void OnTriggerExit(Collider other)
    {
        // An exit clears the face, which reopens OnTriggerEnter's guard for the next entry. During
        // a turn the face is kept, because Update turns the cube by it until isQ clears.
        if(isQ) return;
        cubeTigger = CubeTigger.None;
    }

    private void OnTriggerEnter(Collider other)
    {
        if(cubeTigger != CubeTigger.None) return;
        if (other.gameObject.name == "Player")
        {
            if (transform.name == "ForwardTigger_External")
            {
                // Skips the turn when the yaw is already within 1 degree of 0; the face stays
                // None, so a later entry can try again.
                if(Mathf.Abs(other.transform.parent.localEulerAngles.y - 0) < 1) return;
                pc = other.transform.GetComponent<PlayerControl>();
                Player = other.transform;
                Cube = other.transform.parent;
                isQ = true;
                tuowei = pc.Tuowei;
                // Stays suspended until Update's finishing step sets it back to false.
                pc.PlayerStateSuspended = true;
                pc.direction = Direction.none;
                pc.lastDirection = Direction.none;
                cubeTigger = CubeTigger.ForwardTigger;
                //播放旋转音乐
                pc.music.clip = pc.rotateMusic;
                pc.music.volume = 1f;
                pc.music.Play();
                
            }
            else if (transform.name == "TopTigger")
            {
                // Top and Down only record their face, which still blocks further entries until an
                // exit clears it.
                cubeTigger = CubeTigger.TopTigger;
            }
            else if (transform.name == "DownTigger")
            {
                cubeTigger = CubeTigger.DownTigger;
            }
            else if (transform.name == "RightTrigger_External")//右
            {
                // The right face uses a 10-degree window, where the other faces use 1.
                if(Mathf.Abs(other.transform.parent.localEulerAngles.y - 90) < 10) return;
                pc = other.transform.GetComponent<PlayerControl>();
                Player = other.transform;
                Cube = other.transform.parent;
                isQ = true;
                tuowei = pc.Tuowei;
                pc.PlayerStateSuspended = true;
                pc.direction = Direction.none;
                pc.lastDirection = Direction.none;
                cubeTigger = CubeTigger.RightTigger;
                pc.music.clip = pc.rotateMusic;
                pc.music.volume = 1f;
                pc.music.Play();
            }
            else if (transform.name == "LeftTrigger_External")
            {
                if(Mathf.Abs(other.transform.parent.localEulerAngles.y - 270) < 1) return;
                pc = other.transform.GetComponent<PlayerControl>();
                Player = other.transform;
                Cube = other.transform.parent;
                isQ = true;
                tuowei = pc.Tuowei;
                pc.PlayerStateSuspended = true;
                pc.direction = Direction.none;
                pc.lastDirection = Direction.none;
                cubeTigger = CubeTigger.LeftTigger;
                pc.music.clip = pc.rotateMusic;
                pc.music.volume = 1f;
                pc.music.Play();
            }
            else if (transform.name == "BackwardTiggere_External")
            {
                if(Mathf.Abs(other.transform.parent.localEulerAngles.y - 180) < 1) return;
                pc = other.transform.GetComponent<PlayerControl>();
                Player = other.transform;
                Cube = other.transform.parent;
                isQ = true;
                tuowei = pc.Tuowei;
                pc.PlayerStateSuspended = true;
                pc.direction = Direction.none;
                pc.lastDirection = Direction.none;
                cubeTigger = CubeTigger.BackwardTiggere;
                pc.music.clip = pc.rotateMusic;
                pc.music.volume = 1f;
                pc.music.Play();
            }
            
        }

    }


}
