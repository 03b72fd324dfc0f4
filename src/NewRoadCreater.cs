/*
 * Builds a road of map tiles on a 130-unit grid: a start tile at the origin, then for each of four
 * seasons as many randomly chosen, non-repeating season tiles as springMapList holds, and finally
 * an end tile. Each tile is placed one grid step from the previous one, along the previous tile's
 * outMapVec. Every tile is parented under this object and appended to loadMapList. Season tiles
 * are spawned 10 seconds apart by a coroutine. A wall is added on the 12th, 24th and 36th
 * generated tile, and the start and end parking lots are recorded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewRoadCreater : MonoBehaviour
{

    public bool auotoCreat = true;
    public List<Map> springMapList;
    public List<Map> summerMapList;
    public List<Map> autumnMapList;
    public List<Map> winterMapList;
    public List<Map> resourceMapList;
    public List<Map> loadMapList;
    public Map Start;
    public Map End;
    public GameObject RoadWall;
    public int nowIndex = 0;
    /// <summary>
    /// Grid cell of each generated season tile in creation order; the start and end tiles are not
    /// recorded here.
    /// </summary>
    public List<Vector2> mapIndex = new List<Vector2>();
    /// <summary>
    /// Grid cell of the latest tile; its world position is this value times 130 on x and z.
    /// </summary>
    public Vector2 nowVec = Vector2.zero;
    private int areaCount = 12;
    public bool hasCreatLevel = true;
    //地图关卡名排列
    public List<string> mapsName;
    public List<Vector3> mapsPosition;
    public List<Vector3> mapsAnlge;

    public ParkingLotControl startParkingLot;
    public ParkingLotControl finalParkingLot;

    void Awake()
    {
        hasCreatLevel = false;
        if (auotoCreat)
            CreatRoad();
    }

    [ContextMenu("获取关卡数据")]
    public void GetMapResource(int index=0)
    {

        // Replaces resourceMapList with the chosen season's tiles, copying springMapList.Count
        // entries for every season, so each season list needs at least that many; any other index
        // leaves resourceMapList unchanged.
        switch (index)
        {
            case 0:
                resourceMapList.Clear();
                for (int i = 0; i < springMapList.Count; i++)
                {
                    resourceMapList.Add(springMapList[i]);

                }
                break;
            case 1:
                resourceMapList.Clear();
                for (int i = 0; i < springMapList.Count; i++)
                {
                    resourceMapList.Add(summerMapList[i]);

                }
                break;
            case 2:
                resourceMapList.Clear();
                for (int i = 0; i < springMapList.Count; i++)
                {
                    resourceMapList.Add(autumnMapList[i]);

                }
                break;
            case 3:
                resourceMapList.Clear();
                for (int i = 0; i < springMapList.Count; i++)
                {
                    resourceMapList.Add(winterMapList[i]);

                }
                break;
        }

    }

    public List<int> usedMapIndex = new List<int>();
    [ContextMenu("随机生成关卡")]
    public void CreatRoad()
    {
        StartCoroutine("WaitToCreat");
    }

    public bool isFirstCreat = true;

    IEnumerator WaitToCreat()
    {
        CreatStart();

        for (int season = 0; season < 4; season++)
        {
            GetMapResource(season);

            // Cleared for each season, so an index cannot repeat within one season, and the number
            // of draws equals the pool size.
            usedMapIndex.Clear();
            for (int i = 0; i < springMapList.Count; i++)
            {
                Creatone();
                yield return new WaitForSeconds(10);
            }

        }




        CreatEnd();
    }

    public void CreatStart()
    {


        // The start tile goes at the origin and at the front of loadMapList.
        Map resultMap = (Map)Instantiate(Start, new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
        loadMapList.Insert(0, resultMap);
        startParkingLot = resultMap.GetComponentInChildren<ParkingLotControl>();

        resultMap.transform.parent = transform;
    }
    public void CreatEnd()
    {

        // The end tile sits one step past the last tile along its exit. Its rotation follows the
        // exit direction: +x gives 270°, -x gives 90°, +y gives 180° and -y gives 0°.
        nowVec += loadMapList[loadMapList.Count - 1].outMapVec;

        Map resultMap = (Map)Instantiate(End, new Vector3(nowVec.x * 130f, 0f, nowVec.y * 130f), Quaternion.Euler(0f, 0f, 0f));
        if (loadMapList[loadMapList.Count - 1].outMapVec.x == 1)
        {
            resultMap.transform.localEulerAngles = new Vector3(0, 270f, 0f);
        }
        if (loadMapList[loadMapList.Count - 1].outMapVec.x == -1)
        {
            resultMap.transform.localEulerAngles = new Vector3(0, 90f, 0f);
        }
        if (loadMapList[loadMapList.Count - 1].outMapVec.y == 1)
        {

            resultMap.transform.localEulerAngles = new Vector3(0, 180f, 0f);
        }
        if (loadMapList[loadMapList.Count - 1].outMapVec.y == -1)
        {
            resultMap.transform.localEulerAngles = new Vector3(0, 0f, 0f);
        }

        loadMapList.Add(resultMap);
        finalParkingLot = resultMap.GetComponentInChildren<ParkingLotControl>();

        resultMap.transform.parent = transform;
    }

    [ContextMenu("清除关卡")]
    public void ClearRoad()
    {

        nowIndex = 0;
        usedMapIndex.Clear();
        resourceMapList.Clear();
        loadMapList.Clear();
        nowVec = Vector2.zero;
        // Destroy takes effect only after the current frame, so childCount stays the same during
        // the loop and every child is reached.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);

        }

    }
    private void Creatone(int sceneIndex=0)
    {
        isFirstCreat = false;
        int randomIndex;

        // Redraws until an unused index comes up; WaitToCreat draws only as many times as the pool
        // holds, so an unused index always remains.
        do
        {
            randomIndex = Random.Range(0, resourceMapList.Count);
        } while (usedMapIndex.Contains(randomIndex));
        Vector2 lastVec;
        // The first generated tile enters along (0,1), so it lands at cell (0,1), one step along
        // +z from the start tile.
        if (nowIndex == 0)
        {
            lastVec = new Vector2(0, 1);
        }
        else
        {
            lastVec = loadMapList[loadMapList.Count - 1].outMapVec;
        }

        nowVec += lastVec;

        Map resultMap = (Map)Instantiate(resourceMapList[randomIndex], new Vector3(nowVec.x * 130f, 0f, nowVec.y * 130f), Quaternion.Euler(0f, 0f, 0f));
        // Copies the prefab's name, which drops the "(Clone)" suffix that Instantiate adds.
        resultMap.gameObject.name = resourceMapList[randomIndex].gameObject.name;
        // This tile's outMapVec is read by the next call to choose the next grid step.
        resultMap.ChooseRotateRandom(lastVec);

        resultMap.transform.parent = transform;
        loadMapList.Add(resultMap);

        usedMapIndex.Add(randomIndex);//随机关卡记录

        mapIndex.Add(nowVec);
        nowIndex++;

        // The wall goes on this tile's cell and uses the same exit-direction rotation rule as the
        // end tile.
        if (nowIndex == 12 || nowIndex == 24 || nowIndex == 36)
        {
            GameObject wall = (GameObject)Instantiate(RoadWall, new Vector3(nowVec.x * 130f, 0f, nowVec.y * 130f), Quaternion.Euler(0f, 0f, 0f));
            if (loadMapList[loadMapList.Count - 1].outMapVec.x == 1)
            {
                wall.transform.localEulerAngles = new Vector3(0, 270f, 0f);
            }
            if (loadMapList[loadMapList.Count - 1].outMapVec.x == -1)
            {
                wall.transform.localEulerAngles = new Vector3(0, 90f, 0f);
            }
            if (loadMapList[loadMapList.Count - 1].outMapVec.y == 1)
            {

                wall.transform.localEulerAngles = new Vector3(0, 180f, 0f);
            }
            if (loadMapList[loadMapList.Count - 1].outMapVec.y == -1)
            {
                wall.transform.localEulerAngles = new Vector3(0, 0f, 0f);
            }


        }
    }
}
