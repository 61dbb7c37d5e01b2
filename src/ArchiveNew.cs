/*
 * Snapshots the local position, local rotation and active flag of the descendants of Scene_all,
 * writes the snapshot to a file as JSON, and reapplies a snapshot by walking the same hierarchy.
 * Start fills startAllGameObjectsList with the initial descendants, builds a snapshot from them in
 * al and picks the file path. SaveEven rebuilds archiveGameObjectsList and the snapshot from the
 * current scene and writes it, and Loaddata replaces al with the file's entries. Snapshot entries
 * are matched to objects only by their index in an object list, so that list and al must come from
 * the same depth-first traversal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArchiveNew : MonoBehaviour
{
    public GameObject Scene_all;//初始應該物件
    public List<GameObject> startAllGameObjectsList;//星球起初
    public List<GameObject> archiveGameObjectsList;//存檔和讀檔的物件
    /// <summary>
    /// Holds the entries built by AlAddDate; al gets the same entries in the same order, and saving
    /// and restoring read al.
    /// </summary>
    private List<SceneGameObjectData> sceneGameObjectDatas = new List<SceneGameObjectData>();

    private string datapath;
    ArrayList al = new ArrayList();//要存的對象清單

    [System.Serializable]
    class SceneGameObjectDataList
    {
        public List<SceneGameObjectData> items = new List<SceneGameObjectData>();
    }

    // Start is called before the first frame update
    void Start()
    {
       
        // The start list is filled before the snapshot is built, so entry i of al describes
        // element i of the list.
        childAllGO(Scene_all.transform, startAllGameObjectsList);
        AlAddDate(startAllGameObjectsList);
        Setpath();
        Debug.Log(al.Count);
    }
    /// <summary>
    /// Clears both snapshot lists and adds one entry per object in list order; an empty list leaves
    /// al empty.
    /// </summary>
    public void AlAddDate(List<GameObject> startAllGameObjectsList)
    {
        al.Clear();
        sceneGameObjectDatas.Clear();
        for (int i = 0; i < startAllGameObjectsList.Count; i++)
        {
            Vector3Serializer v3s;
            v3s.x = startAllGameObjectsList[i].transform.localPosition.x;
            v3s.y = startAllGameObjectsList[i].transform.localPosition.y;
            v3s.z = startAllGameObjectsList[i].transform.localPosition.z;

            QuaternionSerializer q;
            q.x = startAllGameObjectsList[i].transform.localRotation.x;
            q.y = startAllGameObjectsList[i].transform.localRotation.y;
            q.z = startAllGameObjectsList[i].transform.localRotation.z;
            q.w = startAllGameObjectsList[i].transform.localRotation.w;
            sceneGameObjectDatas.Add(new SceneGameObjectData(v3s, q, startAllGameObjectsList[i].activeSelf));
            // Indexing by i works only because the list was cleared above, so the i-th added entry
            // sits at index i.
            al.Add(sceneGameObjectDatas[i]);
        }
    }
    /// <summary>
    /// Depth-first pre-order: each child is appended before its own children, so a root with
    /// children B (which holds C) and D gives B, C, D; the root itself is never added, and the list
    /// is appended to without being cleared.
    /// </summary>
    public void childAllGO(Transform t, List<GameObject> AllGameObjects)//遞迴中的遞迴
    {
        //物件
        for (int i = 0; i < t.childCount; i++)
        {
            // Both branches add the child; the check only decides whether to descend into it.
            if (t.GetChild(i).childCount != 0)
            {
                AllGameObjects.Add(t.GetChild(i).gameObject);
                childAllGO(t.GetChild(i), AllGameObjects);
            }
            else
                AllGameObjects.Add(t.GetChild(i).gameObject);//把物件的子物件放到物件名單List裡   
        }
    }
   
 
    // Update is called once per frame
    void Update()
    {
       
    }
    //讀檔存檔
    public void Savadata()
    {
        //已有存檔時先刪除
        if (System.IO.File.Exists(datapath))
        {
            System.IO.File.Delete(datapath);
        }

        SceneGameObjectDataList list = new SceneGameObjectDataList();
        foreach (object data in al)
        {
            list.items.Add((SceneGameObjectData)data);
        }
        //執行存檔，al, Json格式
        System.IO.File.WriteAllText(datapath, JsonUtility.ToJson(list));
    }

    public void Loaddata()
    {
        if (System.IO.File.Exists(datapath))
        {
            //執行讀檔，al, Json格式
            SceneGameObjectDataList list = JsonUtility.FromJson<SceneGameObjectDataList>(System.IO.File.ReadAllText(datapath));
            if (list != null && list.items != null)
            {
                // Replaces the in-memory snapshot; a missing file or a parse with no items leaves
                // al as it was.
                al = new System.Collections.ArrayList(list.items);
            }
        }
    }

    //存檔方式
    void Setpath()
    {
        // Every platform but the macOS player saves under persistentDataPath.
        if (Application.platform != RuntimePlatform.OSXPlayer)
        {
            datapath = Application.persistentDataPath + "/SceneGameObject";
        }
        if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            datapath = Application.streamingAssetsPath + "/SceneGameObject";
        }
    }


    public void SaveEven()
    {
        al.Clear();
        archiveGameObjectsList.Clear();//物件清單清除
        childAllGO(Scene_all.transform, archiveGameObjectsList); //最上層的物件傳到遞迴中，添加到archiveGameObjectsList中
        AlAddDate(archiveGameObjectsList);//要存的方法
        Savadata();//存至路徑


    }
    public void ReadEven()
    {
        Debug.Log("archiveNew");
        // Uses the start list when archiveGameObjectsList is empty.
        if (archiveGameObjectsList.Count > 0)
        {
            DetermineWhether(Scene_all.transform, archiveGameObjectsList);
        }
        else
        {
            DetermineWhether(Scene_all.transform, startAllGameObjectsList);
        }
    }
    /// <summary>
    /// Walks children in the same pre-order as childAllGO; a child found in the list takes the al
    /// entry at its list index, and any child not in the list is deactivated. Children of
    /// deactivated objects are still visited. al needs at least as many entries as the list, or the
    /// ArrayList indexer throws.
    /// </summary>
    public void DetermineWhether(Transform t, List<GameObject> archiveGameObjectsList)//存檔跟讀檔的判斷是否
    {
        //物件就是從遞迴開始1.存檔，2.讀檔，的最頂層物件，3.初始檔假如都在這裡面，就會有兩個結果出現了
        for (int i = 0; i < t.childCount; i++)
        {
            if (archiveGameObjectsList.Contains(t.GetChild(i).gameObject))
            {
                // IndexOf returns the first match, so an object at list index 2 receives al[2].
                SceneGameObjectData data = (SceneGameObjectData)al[archiveGameObjectsList.IndexOf(t.GetChild(i).gameObject)];
                t.GetChild(i).localPosition = new Vector3(data.v3sPosition.x, data.v3sPosition.y, data.v3sPosition.z);
                t.GetChild(i).localRotation = new Quaternion(data.qsRotation.x, data.qsRotation.y, data.qsRotation.z, data.qsRotation.w);
                t.GetChild(i).gameObject.SetActive(data.isactive);
                if (t.GetChild(i).name == "doorGearFrame")
                {
                    Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaaaarchiveGameObjectsList" + data.isactive);
                }
            }
            else
            {
                t.GetChild(i).gameObject.SetActive(false);
            }
            if (t.GetChild(i).childCount != 0)
            {
                DetermineWhether(t.GetChild(i), archiveGameObjectsList);
            }
        }
    }
}
