/*
 * While the sibling PlayerControl reports ps_internal, this sweeps a sphere each frame from this
 * object toward the camera. If the first thing hit is on layer 8, the alpha of that object's
 * materials drops to 0.2. Start must run before Update, because Update reads pc.
 */
using UnityEngine;

public class PlayerSphereCast : MonoBehaviour
{
    public Transform camera;
    PlayerControl pc;
    void Start()
    {
        pc=transform.GetComponent<PlayerControl>();
    }

    void Update()
    {
        if (pc.playerState==PlayerState.ps_internal)
        {
            RaycastHit hit;
            // The sphere has radius 10 and the sweep stops after 15 units. The direction is the
            // unnormalized offset to the camera, and only the first hit is used.
            if (Physics.SphereCast(transform.position,10, camera.position - transform.position, out hit, 15))
            {
                Debug.Log(hit.transform.name);
                //如果隔着墙
                if (hit.transform.gameObject.layer==8)
                {
                    SetMaterialsColor(hit.transform.GetComponent<Renderer>(),0.2f);
                }
            }
        }
    }

    void SetMaterialsColor(Renderer _renderer, float alpha)
    {
        // The loop takes its count from sharedMaterials but writes through materials, so the alpha
        // changes land on this renderer's own material instances.
        for (int i = 0, max = _renderer.sharedMaterials.Length; i < max; i++)
        {
            Color color = _renderer.materials[i].color;
            color.a = alpha;

            _renderer.materials[i].SetColor("_Color", color);

        }
    }
}
