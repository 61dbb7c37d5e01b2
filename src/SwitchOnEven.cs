/*
 * Acts as a pressure switch whose behaviour is chosen by this object's name. CubeLv2 and CubeLv5_1
 * count occupying colliders in count, hide target while occupied, and show it again when emptied.
 * CubeLv5_0 counts in count1 and tweens target1 2 units down local z on its first entry, then back
 * up once emptied. During either tween, playerSuspended is false, and the completion callbacks set
 * it back to true. Start needs BackMusicManagement._instance to supply the audio source and clip.
 */
using DG.Tweening;
using UnityEngine;



public class SwitchOnEven : MonoBehaviour
{
    public GameObject target;
    public int count;

    public GameObject target1;
    public int count1;
    public bool isCubelv5_0=true;//有bug的方块
    /// <summary>
    /// Changes only in PressMoveDone and ReleaseMoveDone, so it becomes true only after the press
    /// tween has finished.
    /// </summary>
    private bool isSwitchOn=false;//bug机关状态

    public Mesh an;
    public Mesh ya;

    public Mesh an1;
    public Mesh ya1;

    public Transform childT;

    public Transform player;

    public bool islv2 = false;
    public PlayControl2 playControl2;

    public AudioSource audioSource;
    public AudioClip switchMusic;

    public GameObject p;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = BackMusicManagement._instance.switchMusic;
        switchMusic = BackMusicManagement._instance.switchClip;
        // Set only in scene "SampleScene 2", and cleared after p is first shown, so that
        // activation happens at most once.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SampleScene 2")
        {
            islv2 = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void PressMoveDone()
    {
        isSwitchOn = true;
        playControl2.playerSuspended = true;
    }
    private void ReleaseMoveDone()
    {
        isSwitchOn = false;
        playControl2.playerSuspended = true;
    }

    public void Pf()
    {
        p.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        // count1 is tested before it is incremented below, so only an entry into an empty switch
        // presses it. For example, the first object sees 0 and presses, while a second sees 1 and
        // does nothing.
        if (count1 == 0 && isSwitchOn==false)
        {
            if (transform.name.Equals("CubeLv5_0"))
            {
                //播放按钮音效
                audioSource.clip = switchMusic;
                audioSource.Play();
                transform.GetComponent<MeshFilter>().mesh = an;
                //关闭玩家状态
                playControl2.playerSuspended = false;
                playControl2.direction = Direction.none;

                // The offset is measured from target1's local position at the moment of the call.
                target1.transform.DOLocalMove(target1.transform.localPosition - new Vector3(0, 0, 2f), 0.5f).OnComplete(PressMoveDone);


            }
        }
            

        // The same rule applies: count is checked before its increment, so only the first occupant
        // hides target.
        if (count == 0)
        {
            if (transform.name.Equals("CubeLv2")|| transform.name.Equals("CubeLv5_1"))
            {
                //播放按钮音效
                audioSource.clip = switchMusic;
                audioSource.Play();
                transform.GetComponent<MeshFilter>().mesh = an;

                target.SetActive(false);

                
                // Requires that the entering collider is named "Cube", the scene is level 2, and
                // isGetMap is false.
                if (other.name == "Cube"&&islv2==true&&playControl2.isGetMap==false)
                {
                    p.SetActive(true);
                    islv2 = false;
                }
            }    
        }
        // Every entering collider is counted, whatever its layer.
        if (transform.name.Equals("CubeLv2") || transform.name.Equals("CubeLv5_1"))
        {
            count++;
        }
        if (transform.name.Equals("CubeLv5_0"))
        {
            
            count1++;
            
        }

    }

    /// <summary>
    /// The counters are decremented before the checks, so only the last occupant leaving sees 0.
    /// For example, count goes from 1 to 0 and target is shown again.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (transform.name.Equals("CubeLv2") || transform.name.Equals("CubeLv5_1"))
        {
            count--;

        }
        if (transform.name.Equals("CubeLv5_0"))
        {
            count1--;
        }

        if (count == 0)
        {
            if (transform.name.Equals("CubeLv2") || transform.name.Equals("CubeLv5_1"))
            {
                //播放按钮音效
                audioSource.clip = switchMusic;
                audioSource.Play();
                transform.GetComponent<MeshFilter>().mesh = ya;
                target.SetActive(true);

                
            }
        }

        // Release requires isSwitchOn, so it does not start while the press tween is still
        // running.
        if (count1 == 0 && isSwitchOn)
        {
            if (transform.name.Equals("CubeLv5_0"))
            {
                //播放按钮音效
                audioSource.clip = switchMusic;
                audioSource.Play();
                playControl2.playerSuspended = false;
                playControl2.direction = Direction.none;
                transform.GetComponent<MeshFilter>().mesh = ya;
                target1.transform.DOLocalMove(target1.transform.localPosition + new Vector3(0, 0, 2f), 0.5f).OnComplete(ReleaseMoveDone);


            }
        }

    }
}
