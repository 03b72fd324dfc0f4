/*
 * A road tile. It caches its renderers and static-batches itself 0.1 seconds after waking, and
 * keeps active only the child variant named after SceneChanger.index. It can remove its bus stop.
 * ChooseRotateRandom matches the tile's entry direction against a MapData table from a Resources
 * prefab, rotates the tile toward a random exit and stores that exit in outMapVec for the next
 * tile.
 */
using UnityEngine;
using ExtensityMethodLibrary;

public class Map : MonoBehaviour {

    public bool easy = false;
    public bool medium = false;
    public bool hard = false;
    Renderer[] renderers;
    public MapData[] mapDatas;
    public bool is90;
    public Vector2 outMapVec;

    public Transform busStop;

    void Awake()
    {
        renderers = transform.GetComponentsInChildren<Renderer>();
        Invoke("BatchObj", 0.1f);
        
    }

    public void DestoryBusStop()
    {
        if(busStop)
        {
            ExtensityMethod.DestroyObject(busStop.gameObject);
        }
    }

	// Use this for initialization
	void Start () {
        // Tiles without a child named "0" skip variant selection; tiles that have one need
        // children "1", "2" and "3" as well.
        if(transform.FindChild("0")==null)
        {
            return;
        }
        // With index 2, children "0", "1" and "3" are deactivated and only "2" stays.
        if (SceneChanger.index != 0)
        {
            transform.FindChild("0").gameObject.SetActive(false);
        }
        if (SceneChanger.index != 1)
        {
            transform.FindChild("1").gameObject.SetActive(false);
        }
        if (SceneChanger.index != 2)
        {
            transform.FindChild("2").gameObject.SetActive(false);
        }
        if (SceneChanger.index != 3)
        {
            transform.FindChild("3").gameObject.SetActive(false);
        }
	}




    void BatchObj()
    {
        StaticBatchingUtility.Combine(gameObject);
    }

    void SetInvisible()
    {
        for(int i=0;i<renderers.Length;i++)
        {
            renderers[i].enabled = false;
        }
    }

    public void ChooseRotateRandom(Vector2 mapVec)
    {
        if (!is90)
        {
            // The table comes from the shared prefab rather than this instance, so only is90
            // decides between the 0Road and 90Road data.
            mapDatas = Resources.Load<GameObject>("RoadMapData/0Road").GetComponent<Map>().mapDatas;
        }
        else
        {
            mapDatas = Resources.Load<GameObject>("RoadMapData/90Road").GetComponent<Map>().mapDatas;
        }
        for (int i = 0; i < mapDatas.Length; i++)
        {
            if (mapDatas[i].inMap == mapVec)
            {
                // For an entry with inMap (0,1), outRotate {0, 90} and outMap {(0,1), (1,0)},
                // exitIndex 1 sets yaw 90 and outMapVec (1,0). If no entry matches, the rotation
                // and outMapVec are left unchanged.
                int exitIndex = Random.Range(0, mapDatas[i].outMap.Length);
                transform.eulerAngles = new Vector3(0,mapDatas[i].outRotate[exitIndex],0);
                outMapVec = mapDatas[i].outMap[exitIndex];
                return;
            }
        }
    }

    void SetVisible()
    {
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].enabled = true;
        }
    }
}

[System.Serializable]
public class MapData
{
    /// <summary>
    /// The grid step the road is entered with, such as (0,1).
    /// </summary>
    public Vector2 inMap;
    /// <summary>
    /// outRotate and outMap are parallel: entry k gives the yaw for one exit and the grid step
    /// toward the next tile.
    /// </summary>
    public float[] outRotate;
    public Vector2[] outMap;
}
