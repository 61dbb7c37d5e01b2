/*
 * PlayerSpringJumpEnd clears the isPlayerSpringJump animator flag and calls SpringEnd on the
 * PlayerControl of this object's first child. It then detaches this object from its parent.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerTempParent : MonoBehaviour
{
    public GameObject cube;
    void Start()
    {

    }
    void Update()
    {

    }
    public void PlayerSpringJumpEnd()
    {
        this.transform.GetComponent<Animator>().SetBool("isPlayerSpringJump",false);
        Debug.Log(this.transform.GetComponent<Animator>().GetBool("isPlayerSpringJump"));
        this.transform.GetChild(0).GetComponent<PlayerControl>().SpringEnd();
        this.transform.parent=null;
    }
}
