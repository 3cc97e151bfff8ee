using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TAO.Dialogue;

/// <summary>
/// The game's clock and shared state: game time, day, week day, season, weather and temperature,
/// the player's situation flags, and sleeping.
/// </summary>
public class GameSystem : MonoBehaviour
{
    private static GameSystem _instance = null;

    public static GameSystem Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameSystem)) as GameSystem;
                if (_instance == null)
                    Debug.LogError("not");
            }
            return _instance;
        }
    }

    /// <summary>
    /// One tick moves the clock by TICK_MINUTE game minutes every TICK_SECOND real seconds, so a
    /// game day lasts 12 real minutes.
    /// </summary>
    public static readonly float TICK_SECOND = 5f;
    public static readonly int TICK_MINUTE = 10;

    // DataManager fills this from the save (a new game gets Day 1, 10:00, MON).
    public GameDataClass gameData = new GameDataClass();
    // DataLoad fills this from CSV/PlayerState.
    public List<Dictionary<string, object>> PlayerStateData;
    /// <summary>
    /// The scene's job NPCs, indexed by AlbaName value. DataManager saves and loads their states in
    /// this order.
    /// </summary>
    public List<AlbaNPC> albaNpcs = new List<AlbaNPC>();
    public DayNight dayNight;
    // Index of the text in each dialogue line.
    public LANGUAGE language = LANGUAGE.Korean;

    public bool isDead = false;
    public bool isDying = false;
    public bool isAlba = false; // 알바 수행중
    public bool isimprisonment = false; // 감옥
    public bool isSuddenEvent = false; // 돌발 이벤트
    public bool isSleep = false;
    public bool isOutSleep = false; // 밖에서 자는지
    public int sleepTime; // 자는 시간(시간 단위)

    float timer = 0f;
    bool isPayday = false;

    // Season order: Fall, Winter, Summer. Weather order: Sunny, Cloudy, Rainy, Snowy, Blizzard.
    float[][] weatherRate = new float[][] {
        new float[] { 0.5f, 0.3f, 0.2f, 0f, 0f },
        new float[] { 0.2f, 0.2f, 0f, 0.4f, 0.2f },
        new float[] { 0.5f, 0.2f, 0.3f, 0f, 0f } };
    // Temper order: Clear, Cold, Frost, Hot, Super_hot.
    float[][] temperRate = new float[][] {
        new float[] { 0.6f, 0.3f, 0f, 0.1f, 0f },
        new float[] { 0.1f, 0.5f, 0.4f, 0f, 0f },
        new float[] { 0.2f, 0f, 0f, 0.5f, 0.3f } };

    void Awake()
    {
        dayNight = FindObjectOfType(typeof(DayNight)) as DayNight;
    }

    /// <summary>
    /// The clock runs while the game is free: not after death, nor while sleeping, working, in an
    /// encounter, in jail, talking, changing maps or playing a timeline. The back menu stops it
    /// through timeScale 0. Dying does not stop it, so the recheck 300 minutes later can come.
    /// </summary>
    void Update()
    {
        if (isDead || isSleep || isAlba || isSuddenEvent || isimprisonment || PlayerManager.Instance.isDia
            || MapManager.Instance.isMapChange || TimelineManager.Instance.isTimeline)
            return;

        timer += Time.deltaTime;
        if (timer >= TICK_SECOND)
        {
            timer -= TICK_SECOND;
            DayReckoning(TICK_MINUTE);
            gameTimer();
            // 집세 내는 날 체크는 자유로운 때에만 한다
            if (isPayday)
            {
                isPayday = false;
                TimelineManager.Instance.CheckQ003();
            }
        }
    }

    /// <summary>
    /// One tick: needs and their bands (with the death checks), lights, objects shown by hours and
    /// the jobs open now.
    /// </summary>
    public void gameTimer()
    {
        // 죽음 체크는 이번 틱의 변화 전에 한다 (hurt 최대치가 회복되기 전에 쇼크 판정)
        PlayerManager.Instance.AllsetData();
        PlayerManager.Instance.setPlayer();
        dayNight.ChangeDayAndNight(gameData.Time);
        MapManager.Instance.CheckActivatedObjects();
        Alba.Instance.AllCheck();
    }

    /// <summary>
    /// Moves the clock by minutes; each pass of 1440 is a new day and week day.
    /// </summary>
    public void DayReckoning(int minutes)
    {
        gameData.Time += minutes;
        while (gameData.Time >= 1440)
        {
            gameData.Time -= 1440;
            gameData.Day += 1;
            gameData.weekDay = (Week)(((int)gameData.weekDay + 1) % 7);
            NewDay();
        }
    }

    void NewDay()
    {
        gameData.SeasonCheck();
        WeatherChange();
        TemperChange();
        UImanager.Instance.showingSeason();
        // NPC 이벤트(도둑질)는 하루에 한 번
        for (int i = 0; i < NPcManager.Instance.npcList.Length; i++)
            NPcManager.Instance.npcList[i].npcState.todayEvent = false;
        if (gameData.Day == DataManager.Instance.housePayday)
            isPayday = true;
    }

    public void WeatherChange()
    {
        gameData.weather = (Weather)(int)Choose(weatherRate[(int)gameData.season]);
    }

    public void TemperChange()
    {
        gameData.Temp = (Temper)(int)Choose(temperRate[(int)gameData.season]);
    }

    /// <summary>
    /// Map 10 is always a mild fall day; leaving it draws the season's values again.
    /// </summary>
    public void AllFall()
    {
        gameData.season = Season.Fall;
        gameData.weather = Weather.Sunny;
        gameData.Temp = Temper.Clear;
    }

    /// <summary>
    /// Returns the index picked at random by weight. For {0.3, 0.7}, 0 comes three times in ten.
    /// </summary>
    public float Choose(float[] probs)
    {
        float total = 0;
        for (int i = 0; i < probs.Length; i++)
            total += probs[i];

        float randomPoint = Random.value * total;
        for (int i = 0; i < probs.Length; i++)
        {
            if (randomPoint < probs[i])
                return i;
            randomPoint -= probs[i];
        }
        return probs.Length - 1;
    }

    /// <summary>
    /// How many times the job with this name was done.
    /// </summary>
    public int GetAlbaCount(AlbaName albaName)
    {
        for (int i = 0; i < albaNpcs.Count; i++)
        {
            if (albaNpcs[i].albaState.albaName == albaName)
                return albaNpcs[i].albaState.levelCount;
        }
        return 0;
    }

    public int isLanguage()
    {
        return (int)language;
    }

    #region 수면
    /// <summary>
    /// Falls asleep: the sleep fade, then the clock moves by sleepTime hours and fatigue and stress
    /// recover at once; then StopSleep wakes the player.
    /// </summary>
    public void StartSleep()
    {
        StartCoroutine(Sleep());
    }

    IEnumerator Sleep()
    {
        yield return StartCoroutine(UImanager.Instance.FadeOutSleep(1.5f));

        DayReckoning(sleepTime * 60);
        DataManager.Instance.pData.stats["fatigue"].usedItem(-sleepTime * 20);
        DataManager.Instance.pData.stats["stress"].usedItem(-sleepTime * 5);
        gameTimer();

        StopSleep();
    }

    /// <summary>
    /// Wakes up: the sleep image goes, the screen fades in and the lights follow the new time; then
    /// EndSleep.
    /// </summary>
    public void StopSleep()
    {
        StartCoroutine(WakeUp());
    }

    IEnumerator WakeUp()
    {
        UImanager.Instance.img_sleep.gameObject.SetActive(false);
        yield return StartCoroutine(UImanager.Instance.FadeIn(2.0f));
        dayNight.Reset();

        EndSleep();
    }

    /// <summary>
    /// Ends the sleep: the sleep timeline stops, where the player slept is handed to DataManager
    /// (an outside sleep starts the next game on map 11), and the game is saved.
    /// </summary>
    public void EndSleep()
    {
        isSleep = false;
        DataManager.Instance.isOutSleep = isOutSleep;
        TimelineManager.Instance.StopTimeline();
        DataManager.Instance.SaveData(false);
    }
    #endregion

    void OnApplicationQuit()
    {
        // After death the save already marks a new game.
        if (!isDead)
            DataManager.Instance.SaveData(false);
    }
}
