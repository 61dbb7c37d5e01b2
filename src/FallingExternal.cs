/*
 * Breaks up four groups of pieces and brings a secondary camera to the main camera's position
 * before handing control back. Setting IsFallingExternal turns every child of the four groups into
 * a gravity-driven rigidbody. IsMove tweens Camera to MainCamera's position and IsRotate eases it
 * to a 45° pitch; each sets its own done flag. Only when both flags are set does Update activate
 * MainCamera, deactivate Camera and unsuspend the player.
 */
using UnityEngine;
using DG.Tweening;

public class FallingExternal : MonoBehaviour
{
    public Transform _qian, _hou, _zuo, _you;

    public Transform Camera, MainCamera;

    public Transform player, model;

    public bool IsFallingExternal = false;

    public bool IsMove = false;
    public bool IsRotate = false;
    public bool IsMoveTrue = false;
    public bool IsRotateTrue = false;

    public Vector3 targetVector3;
    public Vector3 targetEuler;

    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Each child of the four groups must carry a Rigidbody. While IsFallingExternal stays true,
    /// this runs every frame and reapplies the same settings.
    /// </summary>
    public void FallingExternalMay()
    {
        //前
        for (int i = 0; i < _qian.childCount; i++)
        {
            _qian.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
            _qian.GetChild(i).GetComponent<Rigidbody>().useGravity = true;
        }
        //后
        for (int i = 0; i < _hou.childCount; i++)
        {
            _hou.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
            _hou.GetChild(i).GetComponent<Rigidbody>().useGravity = true;
        }
        //左
        for (int i = 0; i < _zuo.childCount; i++)
        {
            _zuo.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
            _zuo.GetChild(i).GetComponent<Rigidbody>().useGravity = true;
        }
        //右
        for (int i = 0; i < _you.childCount; i++)
        {
            _you.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
            _you.GetChild(i).GetComponent<Rigidbody>().useGravity = true;
        }
    }

    public void StareModel(Transform model)
    {
        targetVector3 = model.position;
        // The DOTween move takes 2 s. Update keeps issuing it each frame while IsMove is set, and
        // the first completion callback clears IsMove and records the move as done.
        Camera.DOMove(targetVector3, 2f).OnComplete(() =>
        {
            IsMoveTrue = true;
            IsMove = false;
        });
    }


    // Update is called once per frame
    void Update()
    {
        if (IsFallingExternal)
        {
            FallingExternalMay();
        }

        if (IsMove)
        {
            StareModel(MainCamera);

        }

        if (IsRotate)
        {
            // Eases 2% of the way toward 45° pitch each frame, then snaps once every angle is
            // within 1°. Euler x near 45 stays well away from the 0/360 wrap; y and z read near
            // 360 when they come up to 0 from below.
            Camera.rotation = Quaternion.Lerp(Quaternion.Euler(Camera.localEulerAngles.x, Camera.localEulerAngles.y, Camera.localEulerAngles.z), Quaternion.Euler(45, 0, 0), 0.02f);
            if (Mathf.Abs(Camera.localEulerAngles.x - 45) <= 1f && (Mathf.Abs(Camera.localEulerAngles.y) <= 1f || Camera.localEulerAngles.y >= 359f) && (Mathf.Abs(Camera.localEulerAngles.z) <= 1f || Camera.localEulerAngles.z >= 359f))
            {
                Camera.rotation = Quaternion.Euler(45, 0, 0);
                IsRotate = false;
                IsRotateTrue = true;
            }
        }

        // Clearing both done flags makes the camera handoff run once per move-and-rotate cycle.
        if (IsMoveTrue && IsRotateTrue)
        {
            MainCamera.gameObject.SetActive(true);
            Camera.gameObject.SetActive(false);
            player.GetComponent<PlayerControl>().PlayerStateSuspended = false;
            IsRotateTrue = false;
            IsMoveTrue = false;
        }
    }
}
