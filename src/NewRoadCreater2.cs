/*
 * Builds a random level as a chain of Map tiles on a 130-unit grid. CreatRoad makes four passes:
 * each copies springMapList into resourceMapList and places every tile once, in random order. Each
 * tile's grid cell is the previous cell plus the previous tile's outMapVec, and the tile gets its
 * entry direction through ChooseRotateRandom. A Start tile is then put at the origin at the front
 * of loadMapList and an End tile after the last cell. All tiles are parented to this object so
 * ClearRoad can destroy them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

/// <summary>
/// 用来随机生成关卡
/// </summary>
public class NewRoadCreater2 : MonoBehaviour
{

    #region "场景地板材质集"
    public List<Material> nowMaterials;

    public List<Material> springMaterials;
    public List<Material> summerMaterials;
    public List<Material> autumnMaterials;
    public List<Material> winnerMaterials;

    public List<Map> springMapList;
    #endregion

    #region "用来生成的元件集"
    public List<Map> resourceMapList;

    public List<Map> loadMapList;

    public Map Start;
    public Map End;
    #endregion 
    /// <summary>
    /// 当前生成的地图索引
    /// </summary>
    public int nowIndex;
    /// <summary>
    /// 实例化建筑的放置索引
    /// </summary>
    public List<Vector2> mapIndex = new List<Vector2>();
    /// <summary>
    /// 当前的位置
    /// </summary>
    public Vector2 nowVec = Vector2.zero;
    /// <summary>
    /// 生成的数量
    /// </summary>
    private int areaCount=12;
    /// <summary>
    /// 是否自动生成
    /// </summary>
    public bool auotoCreat = true;

    public bool hasCreatLevel = true;
    /// <summary>
    /// 已经使用的地图索引
    /// </summary>
    public List<int> usedMapIndex = new List<int>();


    [Header("关卡预生成场景信息")]
    public List<string> mapsName;
    public List<Vector3> mapsPosition;
    public List<Vector3> mapsAnlge;

    [Header("出生点转弯灯的控制脚本")]
    public ParkingLotControl startParkingLot;
    public ParkingLotControl finalParkingLot;

    void Awake()
    {
        // Building runs in Awake when auotoCreat is set.
        hasCreatLevel = false;
        if (auotoCreat)
        {
            CreatRoad();
        }
    }
    /// <summary>
    /// 关卡生成前从哪一个场景找索引
    /// 输入0：晴天
    /// 输入1：雨天
    /// 输入2：沙尘暴天
    /// </summary>
    /// <param name="index"></param>
    [ContextMenu("获取关卡数据")]
    public void GetMapResource(int index = 0)
    {
        // Each case, 0 to 3, copies springMapList, so the index does not change the result; any
        // other index leaves resourceMapList as it was.
        switch (index)
        {
            case 0:
                resourceMapList.Clear();
                {
                    for (int i = 0; i < springMapList.Count; i++)
                    {
                        resourceMapList.Add(springMapList[i]);
                    }
                }
                break;

            case 1:
                resourceMapList.Clear();
                {
                    for (int i = 0; i < springMapList.Count; i++)
                    {
                        resourceMapList.Add(springMapList[i]);
                    }
                }
                break;

            case 2:
                resourceMapList.Clear();
                {
                    for (int i = 0; i < springMapList.Count; i++)
                    {
                        resourceMapList.Add(springMapList[i]);
                    }
                }
                break;

            case 3:
                resourceMapList.Clear();
                {
                    for (int i = 0; i < springMapList.Count; i++)
                    {
                        resourceMapList.Add(springMapList[i]);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 随机生成关卡
    /// </summary>
    [ContextMenu("随机生成关卡")]
    public void CreatRoad()
    {
        for (int j = 0; j < 4; j++)
        {
            GetMapResource(j);

            // Cleared every pass because Creatone only picks unused indices. Without the reset,
            // the second pass would find every index used and loop forever.
            usedMapIndex.Clear();
            // The count matches resourceMapList, which was just copied from the same list, so each
            // pass uses up every index exactly once. More calls than that would spin the retry
            // loop in Creatone.
            for (int i = 0; i < springMapList.Count; i++)
            {
                Creatone();
            }

        }
        // The start tile is created after the chain, so it goes in at index 0. The end tile reads
        // the exit of the chain's last tile.
        CreatStart();
        CreatEnd();
    }

    public void CreatStart()
    {
        // The first chain tile sits at (0, 0, 130), one cell in +z from this origin tile, because
        // Creatone starts with direction (0, 1).
        Map map = (Map)Instantiate(Start, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
        loadMapList.Insert(0, map);
        startParkingLot = map.GetComponentInChildren<ParkingLotControl>();
        map.transform.parent = transform;
    }

    public void CreatEnd()
    {
        // For example, nowVec (2, 5) and a last exit of (1, 0) give cell (3, 5), which is world
        // position (390, 0, 650).
        nowVec += loadMapList[loadMapList.Count - 1].outMapVec;

        Map map = (Map)Instantiate(End, new Vector3(nowVec.x * 130, 0, nowVec.y * 130), Quaternion.Euler(0, 0, 0));
        // The end tile turns to face the tile it joins: exit +x gives 270 degrees, -x gives 90, +y
        // gives 180 and -y gives 0.
        if (loadMapList[loadMapList.Count - 1].outMapVec.x == 1)
        {
            map.transform.localEulerAngles = new Vector3(0, 270, 0);
        }
        if (loadMapList[loadMapList.Count - 1].outMapVec.x == -1)
        {
            map.transform.localEulerAngles = new Vector3(0, 90, 0);
        }
        if (loadMapList[loadMapList.Count - 1].outMapVec.y == 1)
        {
            map.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        if (loadMapList[loadMapList.Count - 1].outMapVec.y == -1)
        {
            map.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        loadMapList.Add(map);
        finalParkingLot = map.GetComponentInChildren<ParkingLotControl>();
        map.transform.parent = transform;
    }

    /// <summary>
    /// 清楚关卡
    /// </summary>
    [ContextMenu("清除关卡")]
    public void ClearRoad()
    {
        // Resetting nowIndex and nowVec makes the next Creatone start again from direction (0, 1)
        // at the origin.
        nowIndex = 0;
        usedMapIndex.Clear();
        mapIndex.Clear();
        resourceMapList.Clear();
        loadMapList.Clear();
        nowVec = Vector2.zero;
        // Destroy takes effect at the end of the frame, so childCount and the child order stay
        // fixed during this loop and every child is reached.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// 生成单个实例化预设体
    /// </summary>
    private void Creatone(int sceneIndex=0)
    {
        int index;
  
        // Draws random indices until it finds one not in usedMapIndex, so at least one unused
        // index must exist or this never ends.
        do {
            index = Random.Range(0, resourceMapList.Count);
        } while (usedMapIndex.Contains(index));

        Vector2 lastVec;
        // The first tile is entered going +y; each later tile continues from the previous tile's
        // exit direction.
        if (nowIndex == 0)
        {
            lastVec = new Vector2(0, 1);
        }
        else
        {
            lastVec = loadMapList[loadMapList.Count - 1].outMapVec;
        }

        nowVec += lastVec;
        Map map = (Map)Instantiate(resourceMapList[index],
            new Vector3(nowVec.x * 130, 0,nowVec.y * 130
            ), Quaternion.Euler(0, 0, 0));
        // Gives the instance the prefab's name instead of the "(Clone)" name Instantiate assigns.
        map.gameObject.name = resourceMapList[index].gameObject.name;
        map.ChooseRotateRandom(lastVec);
        map.transform.parent = transform;     
        loadMapList.Add(map);
        usedMapIndex.Add(index);
        // mapIndex records the grid cell of each chain tile, in placement order.
        mapIndex.Add(nowVec);
        nowIndex++;
    }  

}
