/*
 * Reads a PlayerPrefs integer keyed by this object's name when play starts, and the object named
 * MapFragmentsLv0 also clears the playerSuspended flag on playControl2.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MapFragmentsLoad : MonoBehaviour
{
    /// <summary>
    /// Must be assigned on the MapFragmentsLv0 object, because Start writes through it there.
    /// </summary>
    public PlayControl2 playControl2;
    void Start()
    {
        if (PlayerPrefs.HasKey(transform.name))                              //如果存在name为上式的值
        {
            if (PlayerPrefs.GetInt(transform.name)==1)      //根据该name取值，如果取值为1，则该地图碎片被触发过
            {
            }
            
        }
        if (transform.name == "MapFragmentsLv0")
        {
            playControl2.playerSuspended = false;
        }
    }


    void Update()
    {       
       
    }
}
