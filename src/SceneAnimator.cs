/*
 * ScenAnimator1 hides go, activates the animator's object, then sets isLv2anima to true.
 */
using UnityEngine;


public class SceneAnimator : MonoBehaviour
{
    public Animator animator;

    public GameObject go;


    public void ScenAnimator1()
    {
        go.SetActive(false);
        animator.transform.gameObject.SetActive(true);
        animator.SetBool("isLv2anima", true);

    }
}
