/*
 * Shows a one-time hint when an object on layer 13 enters this trigger. The hint text is chosen by
 * this trigger object's own name. Before showing the hint, it halts the PlayControl2 taken from
 * the entering object by setting playerSuspended to false and direction to Direction.none. It then
 * activates PromptPanel, writes the text into the Text resolved in Start, and destroys the trigger
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromptControl : MonoBehaviour
{
    public GameObject PromptPanel;
    
    public Text text;

    public PlayControl2 playControl2;

    // Start is called before the first frame update
    void Start()
    {
        // The Text is found by the child path Icon_dialog/Text_text under the panel, replacing any
        // Text set in the inspector. If either child is missing, Find returns null and the chained
        // call throws.
        text = PromptPanel.transform.Find("Icon_dialog").Find("Text_text").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 13)
        {
            // The reference is re-read from whatever object entered, so it always points at the
            // object that triggered this hint.
            playControl2 = other.transform.GetComponent<PlayControl2>();
            if (transform.name == "PromptSwitch")
            {
                playControl2.playerSuspended = false;
                playControl2.direction = Direction.none;
                PromptPanel.SetActive(true);
                text.text = "前面有一个机关,这个机关需要重物触发";
                // Destroy takes effect at the end of the frame, so the later name checks still
                // run, but none of them match this name.
                Destroy(transform.gameObject);
                
            }
            if (transform.name == "PromptBox")
            {
                playControl2.playerSuspended = false;
                playControl2.direction = Direction.none;
                PromptPanel.SetActive(true);
                text.text = "这个箱子好像可以移动";
                Destroy(transform.gameObject);


            }
            if (transform.name == "PromptYanjiang")
            {
                // Any buff other than Fire falls to the second message.
                if (playControl2.playerBuff == blessingBuff.Fire) 
                {
                    playControl2.playerSuspended = false;
                    playControl2.direction = Direction.none;
                    PromptPanel.SetActive(true);
                    text.text = "拥有火属性的护盾应该可以过前面的岩浆了";
                    Destroy(transform.gameObject);
                }
                    
                else
                {
                    playControl2.playerSuspended = false;
                    playControl2.direction = Direction.none;
                    PromptPanel.SetActive(true);
                    text.text = "前面的岩浆有危险，先找一下有没有过去的方法";
                    Destroy(transform.gameObject);
                }
                    
            }
            if (transform.name == "PromptMapFragments")
            {
                playControl2.playerSuspended = false;
                playControl2.direction = Direction.none;
                PromptPanel.SetActive(true);
                text.text = "这是一个地图碎片，每关只有一块，是通往下一关的关键，记得收集";
                Destroy(transform.gameObject);
            }
        }
        



            
        
    }
}
