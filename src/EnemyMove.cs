using UnityEngine;
using DG.Tweening;
public class EnemyMove : MonoBehaviour
{
    public float time;
    public Vector3 distanceV3;
    public Transform t;
    // Start is called before the first frame update
    void Start()
    {
        EnemyUp();
    }
    /// <summary>
    /// An endless up and down loop in which each leg takes time seconds. Each target is computed
    /// from t's position at the moment that leg starts.
    /// </summary>
    public void EnemyUp()
    {
        t.DOLocalMove(t.localPosition+ distanceV3, time).OnComplete(EnemyDown);
    }
    public void EnemyDown()
    {
        t.DOLocalMove(t.localPosition - distanceV3, time).OnComplete(EnemyUp);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
