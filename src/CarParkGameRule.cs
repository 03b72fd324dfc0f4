using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using ZenmerexGames.Rateme;

/// <summary>
/// The rule of a level scene: level timer, thief counts, win and loss, and the result. single and
/// instance are the same live instance, set in Awake. userCar must be set in the scene before the
/// other scripts' Start.
/// </summary>
public class CarParkGameRule : MonoBehaviour
{
    public static CarParkGameRule single;
    public static CarParkGameRule instance;

    public RCCCarControllerV2 userCar;
    public NPCCarGuider NPCCar;
    public InGameMission ingameMission;
    public CarFollowCamera followCamera;

    public int level;
    /// <summary>
    /// Seconds left; the level is lost when it reaches 0.
    /// </summary>
    public float time;
    public bool decreaseTime = true;

    public bool iswin;
    private bool isOver;

    public int ThiefNum;
    public int ThiefCatch;
    public int ThiefMiss;

    /// <summary>
    /// Share of maxEngineRPM the RPM gauge shows at most while reversing.
    /// </summary>
    public float backwardEngineRpmPercent = 0.5f;

    public int freeModeCashReward_Total;
    public int freeModeCheckPointNumber;
    /// <summary>
    /// Cash for each checkpoint reached in free mode, paid out with the level result.
    /// </summary>
    public int freeModeCheckPointCash = 1000;
    public Vector3 storedPosition;
    public Vector3 storedEulerAngles;

    private List<normalRobberMove> escapedThieves = new List<normalRobberMove>();

    void Awake()
    {
        single = this;
        instance = this;
        if (userCar == null)
            userCar = FindObjectOfType<RCCCarControllerV2>();
        if (ingameMission == null)
            ingameMission = FindObjectOfType<InGameMission>();
        if (followCamera == null)
            followCamera = FindObjectOfType<CarFollowCamera>();

        level = Main.Singleton().GetUserData().nowlevel;
        if (HasLevelData(level))
        {
            GDELevelDataData data = Main.Singleton().GetNowLevelData(level);
            time = data.Time;
            ThiefNum = data.thief;
        }
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
    }

    void Start()
    {
        // The level's thieves are the robbers of its scene when it has them.
        if (ThiefRoadContorller._instance != null && ThiefRoadContorller._instance.Robbers.Count > 0)
            ThiefNum = ThiefRoadContorller._instance.Robbers.Count;

        // Every node waits hidden until the chain reaches it; NodeStart starts the chain.
        MissionNode[] nodes = FindObjectsOfType<MissionNode>();
        for (int i = 0; i < nodes.Length; i++)
        {
            if (!nodes[i].isActive)
                nodes[i].MissionInit();
        }

        HeadlightState light = PlayerPrefs.GetInt("OpenLight", 0) == 1 ? HeadlightState.LowBeam : HeadlightState.None;
        VehicleDetailControl[] dashboards = FindObjectsOfType<VehicleDetailControl>();
        for (int i = 0; i < dashboards.Length; i++)
            dashboards[i].Init(light, WarningFlag.None);
    }

    void Update()
    {
        if (isOver)
            return;
        CountEscapedThieves();
        if (decreaseTime && !isOver)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                time = 0;
                iswin = false;
                OnResult();
            }
        }
    }

    /// <summary>
    /// A thief past the last point of its route has escaped: it is no longer free to catch.
    /// </summary>
    void CountEscapedThieves()
    {
        if (ThiefRoadContorller._instance == null)
            return;
        List<normalRobberMove> robbers = ThiefRoadContorller._instance.Robbers;
        for (int i = 0; i < robbers.Count; i++)
        {
            normalRobberMove robber = robbers[i];
            if (robber == null || robber.RoadPoints == null || robber.RoadPoints.Count == 0 || robber.RoadPointsIndex < robber.RoadPoints.Count || escapedThieves.Contains(robber))
                continue;
            escapedThieves.Add(robber);
            ThiefMiss++;
            ThiefNum--;
            // With no thief left to catch the level ends, lost.
            CheckMission();
            if (isOver)
                return;
        }
    }

    public void ChangeCameraTo(string cameraName)
    {
        if (followCamera != null)
            followCamera.ChangeCameraByName(cameraName);
    }

    public void ChangeCameraToNormal()
    {
        if (followCamera != null)
            followCamera.ChangeCameraByName(string.Empty);
    }

    /// <summary>
    /// Puts the driving buttons back at rest after a scripted sequence: pedals released, forward
    /// gear.
    /// </summary>
    public void ResetButton()
    {
        RCCUIController[] pedals = FindObjectsOfType<RCCUIController>();
        for (int i = 0; i < pedals.Length; i++)
            pedals[i].OnPointerUp(null);
        DirCtrl[] dirs = FindObjectsOfType<DirCtrl>();
        for (int i = 0; i < dirs.Length; i++)
            dirs[i].OnUp();
    }

    /// <summary>
    /// Ends the level once no thief is left free (a level without thieves at once): won when
    /// every thief was caught, lost when one escaped.
    /// </summary>
    public void CheckMission()
    {
        if (isOver || ThiefNum > 0)
            return;
        iswin = ThiefMiss == 0;
        OnResult();
    }

    // "MissionComplete" notification (EndTriger, SuccessNode): the level is won.
    void MissionComplete(NotificationCenter.Notification note)
    {
        if (isOver)
            return;
        iswin = true;
        OnResult();
    }

    /// <summary>
    /// Ends the level once and counts it as played. On a win: in story mode the stars from the time
    /// left (kept when better), the next level unlocked and the level's money; in both modes the
    /// free-mode cash. Free mode ends at its finish, a win unless the time ran out.
    /// </summary>
    public void OnResult()
    {
        if (isOver)
            return;
        isOver = true;
        decreaseTime = false;
        RatemeLevelHandler.CountPlayedLevel();
        if (userCar != null)
            userCar.canControl = false;

        bool freeMode = ModeInfo.GetSingleton().IsInFreeMode();
        if (freeMode)
            iswin = time > 0;
        if (!iswin)
            return;

        GDEUserDataData userData = Main.Singleton().GetUserData();
        userData.money += freeModeCashReward_Total;
        if (freeMode)
            return;

        if (HasLevelData(level))
        {
            GDELevelDataData data = Main.Singleton().GetNowLevelData(level);
            int stars = time >= data.g3st ? 3 : time >= data.g2st ? 2 : time >= data.g1st ? 1 : 0;
            if (stars > data.nowStars)
                data.nowStars = stars;
            userData.money += data.money;
        }
        if (HasLevelData(level + 1))
            Main.Singleton().GetNowLevelData(level + 1).isunlcok = true;
    }

    bool HasLevelData(int levelIndex)
    {
        return Main.Singleton().GetGameDate().ContainsKey("level" + levelIndex);
    }

    public void OnFreeModeCheckPointEnter()
    {
        if (ModeInfo.GetSingleton().IsInFreeMode())
            freeModeCashReward_Total += freeModeCheckPointCash;
    }

    /// <summary>
    /// Keeps the pose the user car comes back to (free-mode checkpoints).
    /// </summary>
    public void StorePosition(Vector3 position, Vector3 eulerAngles)
    {
        storedPosition = position;
        storedEulerAngles = eulerAngles;
    }
}
