/*
 * Builds a road level from the tile prefabs in a RoadMapLoader. The editor action CrearWorld
 * generates a random chain. It makes up to 1000 draws, placing a tile only while its difficulty
 * quota lasts and putting each tile one 130-unit grid step along the previous tile's exit. It
 * records each tile's name, position, angle and stop flag in parallel lists, then adds start and
 * end tiles. CreatLevel, run in Awake when autoCreat is set, rebuilds the level from those saved
 * lists. loadmap tracks the live tiles so both paths can remove the old ones first.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;

public class RoadMapCreator : MonoBehaviour
{
    public RoadMapLoader mapLoader;

    public int easyCount;
    public int mediumCount;
    public int hardCount;

    int easyCountSave;
    int mediumCountSave;
    int hardCountSave;

    public int nowIndex;
    public List<string> mapsName;
    public List<Vector3> mapsPosition;
    public List<Vector3> mapsAnlge;
    public Vector3 startMapPosition;
    public Vector3 endMapPosition;
    public Vector3 startMapAngle;
    public Vector3 endMapAngle;
    public float BestTime;
    public List<Vector2> mapIndex = new List<Vector2>();
    public List<Map> loadmap = new List<Map>();
    public Vector2 nowVec = Vector2.zero;
    public int roadNumber = 10;

    public bool autoCreat = true;
    
    public List<bool> stopsActive;

    public Vector3 endPosition;
    public Vector3 endRotation;

    public bool hasCreatLevel = true;

    public GameObject roadWall;
    public GameObject ThiefRoad;

    void Awake()
    {
        // The flag is reset at wake so a saved true cannot block the build. With the check in
        // CreatLevel, this allows one build per play session, while editor calls outside play mode
        // always rebuild.
        hasCreatLevel = false;
        if (autoCreat)
        {
            CreatLevel();
        }
    }

    void Start()
    {

    }

    [ContextMenu("保存停车点位置")]
    public void SaveEndPosition()
    {
        // Needs an object named "FinalPointLoad" in the scene; its world pose is copied.
        endPosition = GameObject.Find("FinalPointLoad").transform.position;
        endRotation = GameObject.Find("FinalPointLoad").transform.eulerAngles;
    }

    [ContextMenu("InstantiateLevel")]
    public void CreatLevel()
    {
        if (Application.isPlaying)
        {
            if (hasCreatLevel)
            {
                return;
            }
            hasCreatLevel = true;
        }
        
        Debug.Log("Create Level "+Time.time);

        // Removes the previous tiles so repeated calls do not stack copies.
        ClearInstantiateLevel();

        // Tiles are matched to prefabs by name. mapsName, mapsPosition, mapsAnlge and stopsActive
        // are parallel, so index i in each must describe the same tile. A name with no matching
        // prefab is skipped.
        for (int i = 0; i < mapsName.Count; i++)
        {
            for (int j = 0; j < mapLoader.maps.Length; j++)
            {
                if (mapsName[i] == mapLoader.maps[j].name)
                {
                    GameObject tile = (GameObject)Instantiate(mapLoader.maps[j], mapsPosition[i], Quaternion.Euler(mapsAnlge[i]));
                    loadmap.Add(tile.GetComponent<Map>());
                    tile.transform.parent = transform;
                    // A false flag removes the tile's bus stop. CrearWorld records false for every
                    // tile, so stops stay only where the list has been set to true.
                    if(!stopsActive[i])
                    {
                        tile.GetComponent<Map>().DestoryBusStop();
                    }
                    else
                    {

                    }
                }
            }
        }
        
        GameObject startTile = (GameObject)Instantiate(mapLoader.startMap, startMapPosition, Quaternion.Euler(startMapAngle));
        startTile.transform.parent = transform;
        // The start tile is inserted first and the end tile appended last, so loadmap runs in path
        // order.
        loadmap.Insert(0,startTile.GetComponent<Map>());

        GameObject endTile = (GameObject)Instantiate(mapLoader.endMap, endMapPosition, Quaternion.Euler(endMapAngle));
        endTile.transform.parent = transform;
        loadmap.Add(endTile.GetComponent<Map>());
    }

    [ContextMenu("ClearInstantiateLevel")]
    public void ClearInstantiateLevel()
    {
        ExtensityMethod.ClearListItemGameObject(ref loadmap);
    }

    [ContextMenu("CreatMap")]
    void CrearWorld()
    {
        Clear();
        easyCountSave = easyCount;
        mediumCountSave = mediumCount;
        hardCountSave = hardCount;
        // Caps the loop at 1000 calls to CreatOne. A draw whose difficulty quota is spent returns
        // without placing a tile.
        int attemptsLeft = 1000;
        while(easyCountSave>=0 && mediumCountSave>=0 && hardCountSave>=0)
        {
            CreatOne();
            attemptsLeft--;
            if(attemptsLeft<=0)
            {
                break;
            }
        }
        Map startMap = ((GameObject)Instantiate(mapLoader.startMap, new Vector3(0,0,0), Quaternion.Euler(0, 0, 0))).GetComponent<Map>();
        loadmap.Insert(0, startMap);
        startMap.transform.parent = transform;
        startMapPosition = startMap.transform.position;
        startMapAngle = startMap.transform.eulerAngles;


        // The end tile goes one step past the last tile's exit. A last tile at grid (0,3) with
        // outMapVec (1,0) puts the end tile at (1,3), which is position (130, 0, 390).
        nowVec += loadmap[loadmap.Count - 1].outMapVec;
        Map endMap = ((GameObject)Instantiate(mapLoader.endMap, new Vector3(nowVec.x*130, 0, nowVec.y*130), Quaternion.Euler(0, 0, 0))).GetComponent<Map>();
        // Exit (1,0) gives the end tile yaw 270, (-1,0) gives 90, (0,1) gives 180 and (0,-1) gives
        // 0.
        if(loadmap[loadmap.Count - 1].outMapVec.x==1)
        {
            endMap.transform.localEulerAngles = new Vector3(0, 270, 0);
        }
        if (loadmap[loadmap.Count - 1].outMapVec.x ==-1)
        {
            endMap.transform.localEulerAngles = new Vector3(0, 90, 0);
        }
        if (loadmap[loadmap.Count - 1].outMapVec.y == 1)
        {
            endMap.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        if (loadmap[loadmap.Count - 1].outMapVec.y == -1)
        {
            endMap.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        loadmap.Add(endMap);
        endMap.transform.parent = transform;
        endMapPosition = endMap.transform.position;
        endMapAngle = endMap.transform.eulerAngles;
        // Allows 13 per generated tile, so 20 tiles give 260.
        BestTime = mapsName.Count * 13;
    }

    void Clear()
    {
        nowIndex = 0;
        nowVec = Vector2.zero;
        // DestroyImmediate is used because this runs from the context menu, where Destroy is not
        // allowed outside play mode.
        for (int i = 0; i < loadmap.Count; i++)
        {
            if (loadmap[i] != null)
            {
                DestroyImmediate(loadmap[i].gameObject);
            }
        }
        stopsActive.Clear();
        mapIndex.Clear();
        loadmap.Clear();
        mapsName.Clear();
        mapsPosition.Clear();
        mapsAnlge.Clear();
    }

    void CreatOne()
    {
        int tileIndex = Random.Range(0, mapLoader.maps.Length);

        // Each difficulty flag the prefab carries needs quota left, or the draw is rejected. A
        // prefab with no flag is always accepted.
        if (mapLoader.maps[tileIndex].GetComponent<Map>().easy)
        {
            if (easyCountSave > 0)
            {
                easyCountSave--;
            }
            else
            {
                return;
            }
        }
        if (mapLoader.maps[tileIndex].GetComponent<Map>().medium)
        {
            if (mediumCountSave >0)
            {
                mediumCountSave--;
            }
            else
            {
                return;
            }
        }
        if (mapLoader.maps[tileIndex].GetComponent<Map>().hard)
        {
            if (hardCountSave > 0)
            {
                hardCountSave--;
            }
            else
            {
                return;
            }
        }
        Vector2 vec;

        // The first tile is always entered with (0,1), so it lands at grid (0,1), 130 units along
        // z from the start tile at the origin.
        if (nowIndex == 0)
        {
            vec = new Vector2(0, 1);
        }
        else
        {
            // Later tiles follow the exit that the previous tile's ChooseRotateRandom picked.
            vec = loadmap[loadmap.Count - 1].outMapVec;
        }
        
        nowVec += vec;
        Map tile = ((GameObject)Instantiate(mapLoader.maps[tileIndex], new Vector3(nowVec.x * 130, 0, nowVec.y * 130), Quaternion.Euler(0, 0, 0))).GetComponent<Map>();
        tile.name = mapLoader.maps[tileIndex].name;
        // The rotation is chosen after placement from the entry step, and it sets outMapVec for
        // the next call.
        tile.ChooseRotateRandom(vec);

        tile.transform.parent = transform;
        loadmap.Add(tile);

        mapIndex.Add(nowVec);
        stopsActive.Add(false);

        mapsName.Add(tile.name);
        mapsPosition.Add(tile.transform.position);
        mapsAnlge.Add(tile.transform.eulerAngles);
        

        nowIndex++;
    }
}
