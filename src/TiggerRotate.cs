/*
 * Turns the cube that parents the player about one face when the player enters this trigger in the
 * external state. OnTriggerEnter picks the face from this object's name and, for the object named
 * Player, takes its PlayerControl, its transform and its parent as Cube, then sets isQ. While isQ
 * holds, Update lerps Cube toward the face's rotation, starts and fades the rotate clip, holds the
 * player's directions at none and eases the player to a fixed local spot. When an angle test
 * passes it snaps Cube, pivots the player 90 degrees about its RotateAround_Pos child with gravity
 * briefly off, records the face and clears isQ; OnTriggerExit resets both.
 */
using UnityEngine;

public class TiggerRotate : MonoBehaviour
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
    /// Set on every entry, even by colliders other than the player, and left unchanged when this
    /// object's name matches none of the checks.
    /// </summary>
    public CubeTigger cubeTigger = CubeTigger.None;
    /// <summary>
    /// Face whose turn last finished; while it equals cubeTigger the case breaks at once, so one
    /// stay in the trigger turns the cube only once.
    /// </summary>
    public CubeTigger playerStareTrigger = CubeTigger.None;

    private void Update()
    {
        if (isQ)
        {
            switch (cubeTigger)
    {
        case CubeTigger.ForwardTigger:
            // Compared as rotations: the angles of (90,0,-90) read back as (90,90,0), never as set.
            if(Cube.transform.localRotation != Quaternion.Euler(90,0,-90)){
                if(playerStareTrigger == CubeTigger.ForwardTigger) break;
                // The clip is assigned and restarted at full volume only when nothing is playing;
                // a clip already playing keeps fading from its current level.
                if(pc.music.isPlaying){
                }else{
                    pc.music.clip = pc.rotateMusic;
                    pc.music.volume = 1f;
                    pc.music.Play();
                }
                // Each frame removes 1.5% of the current volume, so the fade depends on frame
                // rate.
                pc.music.volume = Mathf.Lerp(pc.music.volume, 0, 0.015f);
                tuowei.SetActive(false);//关闭卷轴提示
                // Moves 2% of the remaining angle per frame, starting from the cube's local angles
                // and writing its world rotation.
                Cube.rotation = Quaternion.Lerp(Quaternion.Euler(Cube.localEulerAngles.x,Cube.localEulerAngles.y,Cube.localEulerAngles.z), Quaternion.Euler(90,0,-90), 0.02f);
                // Finishes once the read-back x angle reaches 90; the player is then pivoted 90
                // degrees about world X.
                if(Cube.transform.localEulerAngles.x-90 >= 0){
                    playerStareTrigger = CubeTigger.ForwardTigger;
                    Player.GetComponent<Rigidbody>().useGravity = false;
                    Cube.transform.localEulerAngles = new Vector3(90,0,-90);
                    Player.RotateAround(Player.Find("RotateAround_Pos").position,new Vector3(1,0,0),90);
                    Player.GetComponent<Rigidbody>().useGravity = true;
                    isQ = false;
                    pc.music.Stop();
                    tuowei.SetActive(true);//启用卷轴提示
                }
                // Eases the player toward local x 14.5 and z -15.5 at 2% per frame, keeping its y,
                // on every frame of the turn including the finishing one.
                Player.localPosition = Vector3.Lerp(Player.localPosition, new Vector3(14.5f,Player.localPosition.y,-15.5f),0.02f);
                pc.direction = Direction.none;
                pc.lastDirection = Direction.none;
            }
            break;
        case CubeTigger.TopTigger:
            break;
        case CubeTigger.DownTigger:
            if(Cube.transform.localEulerAngles != new Vector3(0,180,180)){
                if(playerStareTrigger == CubeTigger.DownTigger) break;
                
                //关闭卷轴提示
                tuowei.SetActive(false);
                if(pc.music.isPlaying){
                }else{
                    pc.music.clip = pc.rotateMusic;
                    pc.music.volume =1f;
                    pc.music.Play();
                }
                // Euler(-180,0,0) is the same orientation as the (0,180,180) snapped below; the
                // turn ends when the z angle reads within 1 of 180.
                Cube.rotation = Quaternion.Lerp(Quaternion.Euler(Cube.localEulerAngles.x,Cube.localEulerAngles.y,Cube.localEulerAngles.z), Quaternion.Euler(-180,0,0), 0.02f);
                
                pc.music.volume = Mathf.Lerp(pc.music.volume, 0, 0.015f);
                if(Mathf.Abs(Cube.localEulerAngles.z - 180) <= 1){
                    playerStareTrigger = CubeTigger.DownTigger;
                    Player.GetComponent<Rigidbody>().useGravity = false;
                    Cube.transform.localEulerAngles = new Vector3(0,180,180);
                    Player.RotateAround(Player.Find("RotateAround_Pos").position,new Vector3(0,0,1),90);
                    Player.GetComponent<Rigidbody>().useGravity = true;
                    isQ = false;
                    pc.music.Stop();
                    tuowei.SetActive(true);//开启卷轴提示
                }
                // Eases the player toward local x 14.5 and y -15.52, keeping its z.
                Player.localPosition = Vector3.Lerp(Player.localPosition, new Vector3(14.5f,-15.52f,Player.localPosition.z),0.02f);
                pc.direction = Direction.none;
                pc.lastDirection = Direction.none;
            }
            break;
        case CubeTigger.RightTigger:

            if(Cube.rotation != Quaternion.Euler(0,-180,90) || Cube.rotation != Quaternion.Euler(0,-180,90)){
                if(playerStareTrigger == CubeTigger.RightTigger) break;

                //关闭卷轴提示
                tuowei.SetActive(false);
                if(pc.music.isPlaying){
                }else{
                    pc.music.clip = pc.rotateMusic;
                    pc.music.volume = 1f;
                    pc.music.Play();
                }
                
                pc.music.volume = Mathf.Lerp(pc.music.volume, 0, 0.015f);
                Cube.rotation = Quaternion.Lerp(Quaternion.Euler(Cube.localEulerAngles.x,Cube.localEulerAngles.y,Cube.localEulerAngles.z), Quaternion.Euler(180,0,-90), 0.02f);
                // The right face has two endings chosen by the player's local height. Below -10 it
                // waits for z near 90 and pivots the player -90 about world Z. Otherwise it waits
                // for x near 0, also moves Cube to the world origin, pivots -90 about world X and
                // sets ISRightUp.
                if(Player.localPosition.y < -10){
                    pc.direction = Direction.none;
                    pc.lastDirection = Direction.none;
                    // The player is kinematic on every frame of this turn and becomes
                    // non-kinematic again only when a finishing test passes.
                    Player.GetComponent<Rigidbody>().isKinematic = true;
                    if(Mathf.Abs(Cube.localEulerAngles.z - 90) <= 1){
                        pc.music.Stop();
                        Player.GetComponent<Rigidbody>().useGravity = false;
                        Player.GetComponent<Rigidbody>().isKinematic = false;
                        playerStareTrigger = CubeTigger.RightTigger;
                        // (0,-180,90) is the same orientation as the lerp target (180,0,-90).
                        Cube.rotation = Quaternion.Euler(0,-180,90);
                        Player.RotateAround(Player.Find("RotateAround_Pos").position,new Vector3(0,0,1),-90);
                        Player.GetComponent<Rigidbody>().useGravity = true;
                        isQ = false;
                        tuowei.SetActive(true);//启用卷轴提示
                    }
                }else{
                    pc.direction = Direction.none;
                    pc.lastDirection = Direction.none;
                    Player.GetComponent<Rigidbody>().isKinematic = true;

                    if(Mathf.Abs(Cube.localEulerAngles.x) <= 1){
                        pc.music.Stop();
                        playerStareTrigger = CubeTigger.RightTigger;
                        Player.GetComponent<Rigidbody>().useGravity = false;
                        Player.GetComponent<Rigidbody>().isKinematic = false;
                        Cube.rotation = Quaternion.Euler(0,-180,90);
                        Cube.position = new Vector3(0,0,0);
                        Player.RotateAround(Player.Find("RotateAround_Pos").position,new Vector3(1,0,0),-90);
                        Player.GetComponent<Rigidbody>().useGravity = true;
                        isQ = false;
                        tuowei.SetActive(true);//启用卷轴提示
                        Player.GetComponent<PlayerControl>().ISRightUp = true;
                    }
                }
            }
            break;
        case CubeTigger.LeftTigger:
            break;
        case CubeTigger.BackwardTiggere:
            break;
        default:
            break;
        }
        }

    }


    private void OnTriggerExit(Collider other)
    {
        // Only layer 13 resets the face and isQ, and not while the player is in
        // ps_externalExternal.
        if(other.gameObject.layer == 13){
            if(other.transform.GetComponent<PlayerControl>().playerState != PlayerState.ps_externalExternal ){
                playerStareTrigger = CubeTigger.None;
                isQ = false;
            }
        }
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // Names are checked before the Player check, and FrontTigger maps to ForwardTigger; a turn
        // starts only for the object named Player in ps_external.
        if (transform.name == "FrontTigger")
        {
            cubeTigger = CubeTigger.ForwardTigger;
        }
        else if (transform.name == "TopTigger")
        {
            cubeTigger = CubeTigger.TopTigger;
        }
        else if (transform.name == "DownTigger")
        {
            cubeTigger = CubeTigger.DownTigger;
        }
        else if (transform.name == "RightTigger")
        {
            cubeTigger = CubeTigger.RightTigger;
        }
        else if (transform.name == "LeftTigger")
        {
            cubeTigger = CubeTigger.LeftTigger;
        }
        else if (transform.name == "BackwardTiggere")
        {
            cubeTigger = CubeTigger.BackwardTiggere;
        }
        if (other.gameObject.name == "Player")
        {
            pc = other.transform.GetComponent<PlayerControl>();
            Player = other.transform;
            // Whatever the player is parented to at entry is what Update rotates.
            Cube = other.transform.parent;

            if(pc.playerState == PlayerState.ps_external){
                isQ = true;
                tuowei = pc.Tuowei;
            }
        }

    }


}
