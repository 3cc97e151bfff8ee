/*
 * Tracks the player's survival needs and derived attributes and turns them into danger states,
 * stat modifiers and death endings. PlayerStat holds one clamped need value whose per-tick change
 * grows with repeated ticks, and PlayerData keeps the base attributes and a dictionary of these
 * stats. PlayerManager reads rows from GameSystem.Instance.PlayerStateData and matches each stat
 * value against a row's MIN/MAX band in setData. AllsetData then checks for death, and sumStat
 * rebuilds STR, FRI, LUK and SPD from the active states. setPlayer is the per-step driver that
 * advances every stat and applies weather and temperature effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One need value kept inside [minValue, maxValue]. changeValue is the base amount per setState
/// call, and TimeValue is the extra added for each tick accumulated in count.
/// </summary>
[System.Serializable]
public class PlayerStat //캐릭터의 스탯
{
    public float value; //스탯 값
    public float maxValue; //최대 값
    public float minValue; //최소 값
    public float changeValue; //변화값
    public float TimeValue; //시간에 따른 변화값
    /// <summary>
    /// sumValue mirrors the latest TimeValue seen by setState. count is the number of ticks run
    /// with a nonzero TimeValue since the last usedItem.
    /// </summary>
    float sumValue;
    float count;

    /// <summary>
    /// Danager is the danger level copied from the matched table row in PlayerManager.setData;
    /// DangerState and worstStat compare it.
    /// </summary>
    public int Danager;

    /// <summary>
    /// Arguments are start value, maximum, minimum and base change per tick. count starts at 0, and
    /// the start value is stored without clamping.
    /// </summary>
    public PlayerStat(float v, float Max, float Min, float Change) {
        this.Danager = 0;
        this.value = v;
        this.maxValue = Max;
        this.minValue = Min;
        this.changeValue = Change;
        this.TimeValue = 0;
        sumValue = 0;
    }//생성자

    /// <summary>
    /// Adds n and clamps to the range, so 198 with max 200 plus 5 ends at 200. Unlike usedItem it
    /// leaves count alone, so the growing tick rate keeps going.
    /// </summary>
    public void ValueChange(float n) {
        this.value += n;
        if (this.value > this.maxValue)
            this.value = this.maxValue;
        if (this.value < this.minValue)
            this.value = this.minValue;
    }

    /// <summary>
    /// Sets an absolute value, clamped the same way as ValueChange.
    /// </summary>
    public void SetValue(float n) {
        this.value = n;
        if (this.value > this.maxValue)
            this.value = this.maxValue;
        if (this.value < this.minValue)
            this.value = this.minValue;
    }

    /// <summary>
    /// One time step: when TimeValue is nonzero, count goes up by one first, then cValue() is added
    /// and the result is clamped. After the first check sumValue always equals TimeValue, so the
    /// second block runs on every call. Example: changeValue 1, TimeValue 0.5 and count 0 give +1.5
    /// on the first call and +2 on the second.
    /// </summary>
    public void setState()//각 스탯에 맞는 수치 변화
    {
        if (value >= minValue && value <= maxValue) {
            if (sumValue != TimeValue)//가장 최신값을 가져오기 위한 코드
            {
                sumValue = TimeValue;
            }
            if (sumValue == TimeValue) {
                if (TimeValue != 0f) {
                    count++;
                }

                value += cValue();
            }

            if (value < minValue)
                value = minValue;
            else if (value > maxValue)
                value = maxValue;
        }

    }

    /// <summary>
    /// One-off jump that also resets count to 0, so the accelerating tick rate restarts from
    /// changeValue alone.
    /// </summary>
    public void usedItem(int amount) { //(temp와 hurt 제외)아이템 사용시 혹은 수면을 취함과 같이 한번에 스탯이 회복 또는 떨어질때
        value += amount;
        count = 0;
        if (value < minValue)
            value = minValue;
        else if (value > maxValue)
            value = maxValue;
    }

    /// <summary>
    /// Current per-tick change: the base plus TimeValue times the accumulated ticks, e.g. 2 + 0.5 ×
    /// 4 = 4.
    /// </summary>
    public float cValue() {
        return changeValue + (TimeValue * count);
    }

    /// <summary>
    /// True once value reaches maxValue; for temp the low end is checked separately in
    /// PlayerManager.DeadCheck.
    /// </summary>
    public bool DeadState() {
        if (value >= maxValue)
            return true;
        else return false;
    }
}

/// <summary>
/// STR, FRI, LUK and SPD are outputs recomputed by PlayerManager.sumStat as charX + tX (SPD from
/// tSPD alone), so direct edits to them are overwritten on the next sumStat.
/// </summary>
[System.Serializable]
public class PlayerData //캐릭터 별 종합 스탯 해당 스탯은 캐릭터 스킬과 장비 및 현재 상태와 연관하여 변경됨.
{
    public PlayerState playerState;
    public int STR;
    public int FRI;
    public int LUK;
    public float SPD;
    public int karma;
    public Dictionary<string, PlayerStat> stats = new Dictionary<string, PlayerStat>(); //key 값 == hunger, thirsty, fatigue, stress, temp, hurt

    /// <summary>
    /// tSTR, tFRI, tLUK and tSPD hold defaults plus state modifiers, built in sumStat. charSTR,
    /// charFRI and charLUK hold permanent gains from UsedStatItem and are kept across that
    /// recomputation.
    /// </summary>
    [HideInInspector]
    public int tSTR = 10; // 장비 착용시 또는 스테이터스 변화시 스탯 임시 저장
    [HideInInspector]
    public float tSPD = 1.5f;
    [HideInInspector]
    public int charSTR;
    [HideInInspector]
    public int charFRI;
    [HideInInspector]
    public int charLUK;
    [HideInInspector]
    public int tFRI;
    [HideInInspector]
    public int tLUK;

    public PlayerData() {//생성자
        this.playerState = PlayerState.Normal;

        this.STR = 10;
        this.FRI = 0;
        this.LUK = 0;
        this.SPD = 1.5f;
        this.karma = 0;

        //수치, max, min, 시간변화 값
        stats.Add("hunger", new PlayerStat(0, 200, 0, 1));
        // Arguments are value, max, min and base change. temp starts at 36 within 26–44, hurt has
        // no base change, and alchol's base change of -10 makes it fall each tick.
        stats.Add("thirsty", new PlayerStat(0, 200, 0, 1));
        stats.Add("fatigue", new PlayerStat(0, 200, 0, 2));
        stats.Add("stress", new PlayerStat(0, 200, 0, 2));
        stats.Add("temp", new PlayerStat(36, 44, 26, 1));
        stats.Add("hurt", new PlayerStat(0, 100, 0, 0));
        stats.Add("alchol", new PlayerStat(0, 100, 0, -10));

    }
    /// <summary>
    /// Resets only the four base attributes; charX, karma and stats are untouched, and sumStat
    /// overwrites these again.
    /// </summary>
    public void initStat()
    {
        this.STR = 10;
        this.FRI = 0;
        this.LUK = 0;
        this.SPD = 1.5f;
    }

    /// <summary>
    /// Advances every stat by one setState step in key order; the copied key list gives indexed
    /// access to the dictionary.
    /// </summary>
    public void AllsetStat() { //각스탯에 stat state 적용
        List<string> keys = new List<string>(stats.Keys);

        for (int i = 0; i < stats.Count; i++) {
            stats[keys[i]].setState();
        }
    }

    /// <summary>
    /// Permanent gain: "str", "fri" and "luk" go both to the charX store, which survives sumStat,
    /// and to the visible value, so it shows before the next sumStat. "karma" has no derived part,
    /// and other names are ignored.
    /// </summary>
    public void UsedStatItem(string stat, int value) { //스테이터스 변화
        if (stat == null || stat.Equals(string.Empty))
            return;

        if (stat == "str") {
            this.charSTR += value;
            this.STR += value;
        } else if (stat.Equals("fri")) {
            this.charFRI += value;
            this.FRI += value;
        } else if (stat.Equals("luk")) {
            this.charLUK += value;
            this.LUK += value;
        } else if (stat.Equals("karma")) {
            this.karma += value;
        }
    }

}

[System.Serializable]
public class PlayerDialogue
{
    public TAO.Dialogue.DialogueGraph Graph;
    public bool setDia;
}

/// <summary>
/// Scene component that evaluates the stats in DataManager.Instance.pData against the state table
/// and runs death endings.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// Found in the scene on first access; if none exists, an error is logged and null is returned.
    /// </summary>
    private static PlayerManager _instance = null; // 캐릭터 인스턴스 변수
    public static PlayerManager Instance    //캐릭터 인스턴스 객체 생성
    {
        get {
            if (_instance == null)      //None일때
            {
                _instance = FindObjectOfType(typeof(PlayerManager)) as PlayerManager;

                if (_instance == null) {//이게 여기서 null이면
                    Debug.LogError("not");
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// Cause of death; any value but none makes Update show the ending once the movement component
    /// reports it is ready.
    /// </summary>
    public DeadState Dead;

    /// <summary>
    /// Key of the stat that last set a nonzero-danger player state in setData, or empty after the
    /// state went back to Normal.
    /// </summary>
    [Header("상태가 제일안좋은 스탯")]
    public string saveDeadState;

    /// <summary>
    /// One ending dialogue per fatal need; setDia marks it as shown, and DeadCheck clears it when
    /// that need drops below its maximum.
    /// </summary>
    [Header("Ending")]
    public PlayerDialogue Dia_starvation;
    public PlayerDialogue Dia_dehydration;
    public PlayerDialogue Dia_fatigue;
    public PlayerDialogue Dia_Suicide;
    public PlayerDialogue Dia_drinking;

    public GameObject Player; //플레이어 캐릭터 정보 저장용

    /// <summary>
    /// One entry per stat in key order, filled in Awake and refreshed by DangerState, which writes
    /// by index and so needs Awake to have run first.
    /// </summary>
    [Header("테스트용 각 스텟들")]
    public List<float> tttt = new List<float>();
    /// <summary>
    /// STATE names of rows matched in the current AllsetData pass; sumStat sums the modifiers of
    /// these states.
    /// </summary>
    private List<string> stateNames = new List<string>(); //상태이름 저장용
    /// <summary>
    /// Entries of the form "STATE,MAINSTAT", used to build the displayed state names.
    /// </summary>
    public List<string> stateList = new List<string>();

    /// <summary>
    /// Key of the last need found at its maximum by DeadCheck, used to pick the ending dialogue and
    /// the cause of death.
    /// </summary>
    string DeadKey = string.Empty;

    public bool isDia = false; //다이얼로그 inter

    public bool blackout; //기절?

    /// <summary>
    /// Display names built by sumStat, one per stateList entry.
    /// </summary>
    public string[] KoreanState;
    /// <summary>
    /// Resolves the Player object by name and fills tttt; DataManager.Instance must already hold
    /// pData.
    /// </summary>
    private void Awake() {
        saveDeadState = string.Empty;
        this.Player = GameObject.Find("Player");
        blackout = false;

        List<string> keys = new List<string>(DataManager.Instance.pData.stats.Keys);
        for (int i = 0; i < keys.Count; i++) {
            tttt.Add(DataManager.Instance.pData.stats[keys[i]].value);
        }

        Dead = DeadState.none;
        this.isDia = false;
    }

    private void Start() {
        AllsetData();//스탯 view 및 실사용 초기화
    }

    /// <summary>
    /// For each table row whose MAINSTAT equals the key and whose band MIN ≤ value &lt; MAX holds
    /// the stat value, this copies the row's DANGER, TIMEVALUE and VALUE into the stat, updates its
    /// UI and records the row's STATE. Example: hunger at 150 matches MIN 100, MAX 200 but not MIN
    /// 100, MAX 150. When several rows match, each is applied in table order and the last one's
    /// values remain.
    /// </summary>
    public void setData(string data) {
        for (int i = 0; i < GameSystem.Instance.PlayerStateData.Count; i++) {
            if (GameSystem.Instance.PlayerStateData[i]["MAINSTAT"].Equals(data)) {
                // 응급상황인지 체크
                if (DataManager.Instance.pData.stats[data].value >= float.Parse(GameSystem.Instance.PlayerStateData[i]["MIN"].ToString()) && DataManager.Instance.pData.stats[data].value < float.Parse(GameSystem.Instance.PlayerStateData[i]["MAX"].ToString())) {
                    DataManager.Instance.pData.stats[data].Danager = (int)GameSystem.Instance.PlayerStateData[i]["DANGER"];
                    UImanager.Instance.StateView(data, (int)GameSystem.Instance.PlayerStateData[i]["DANGER"], GameSystem.Instance.PlayerStateData[i]["KOREANAME"].ToString()
                        , (int)DataManager.Instance.pData.stats[data].maxValue, (int)DataManager.Instance.pData.stats[data].value, (int)DataManager.Instance.pData.stats[data].minValue);

                    // The player state is set only by the stat with the highest danger; the others
                    // refresh only their own display and rates. With every danger at 0 there is no
                    // such stat, and the state goes back to Normal.
                    if (data.Equals(DangerState() ?? data)) {
                        if ((int)GameSystem.Instance.PlayerStateData[i]["DANGER"] > 0) {
                            DataManager.Instance.pData.playerState = (PlayerState)System.Enum.Parse(typeof(PlayerState), GameSystem.Instance.PlayerStateData[i]["STATE"].ToString());
                            saveDeadState = data;
                        } else {
                            DataManager.Instance.pData.playerState = PlayerState.Normal;
                            saveDeadState = string.Empty;
                        }
                    }

                    // TryParse leaves result at 0 when the cell is not a number, so a blank
                    // TIMEVALUE stops the growing rate and a blank VALUE stops the base change.
                    float result = 0;
                    float.TryParse(GameSystem.Instance.PlayerStateData[i]["TIMEVALUE"].ToString(), out result);
                    DataManager.Instance.pData.stats[data].TimeValue = result;

                    result = 0;
                    float.TryParse(GameSystem.Instance.PlayerStateData[i]["VALUE"].ToString(), out result);
                    DataManager.Instance.pData.stats[data].changeValue = result;

                    // State names are de-duplicated through a HashSet, which gives no order
                    // guarantee for stateNames.
                    stateNames.Add(GameSystem.Instance.PlayerStateData[i]["STATE"].ToString());
                    var hashSet = new HashSet<string>(stateNames);
                    stateNames = new List<string>(hashSet);
                }
            }
        }
    }

    /// <summary>
    /// Returns the key with the strictly highest Danager, the first in key order on a tie, or null
    /// when no stat is above 0.
    /// </summary>
    public string DangerState() {
        List<string> keys = new List<string>(DataManager.Instance.pData.stats.Keys);
        float maxDanger = 0;
        string key = null;

        for (int j = 0; j < DataManager.Instance.pData.stats.Count; j++) {
            tttt[j] = DataManager.Instance.pData.stats[keys[j]].value;

            var danger = DataManager.Instance.pData.stats[keys[j]].Danager;
            if (danger > maxDanger) {
                maxDanger = danger;
                key = keys[j];
            }
        }

        return key;
    }

    /// <summary>
    /// For temp and hurt this sets Dead and GameSystem.isDead itself. For other needs it only
    /// records DeadKey and returns true, leaving the cause to DeadStateChange. A need below its
    /// maximum gets its ending dialogue re-armed.
    /// </summary>
    bool DeadCheck(string key) {
        if (key.Equals("temp"))
        {
            if (DataManager.Instance.pData.stats[key].value <= DataManager.Instance.pData.stats[key].minValue)
            {
                GameSystem.Instance.isDead = true;
                Dead = DeadState.frozen;
                return true;
            }
            else if (DataManager.Instance.pData.stats[key].DeadState())
            {
                Dead = DeadState.heatstroke;
                GameSystem.Instance.isDead = true;
                return true;
            }
        }
        else if (key.Equals("hurt"))
        {
            // At its maximum, hurt rolls GameSystem.Choose over these odds; result 0 is death by
            // shock, and 1 survives this check.
            float[] deathOdds = { 0.3f, 0.7f };
            if (DataManager.Instance.pData.stats[key].DeadState())
            {
                switch (GameSystem.Instance.Choose(deathOdds))
                {
                    case 0:
                        GameSystem.Instance.isDead = true;
                        Dead = DeadState.shock;
                        return true;
                    case 1:
                        return false;
                }
            }
        }
        else
        {
            if (DataManager.Instance.pData.stats[key].DeadState()) {
                DeadKey = key;
                return true;
            } else {
                if (key.Equals("hunger")) {
                    Dia_starvation.setDia = false;
                } else if (key.Equals("thirsty")) {
                    Dia_dehydration.setDia = false;
                } else if (key.Equals("fatigue")) {
                    Dia_fatigue.setDia = false;
                } else if (key.Equals("stress")) {
                    Dia_Suicide.setDia = false;
                } else if (key.Equals("alchol")) {
                    Dia_drinking.setDia = false;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Maps a need key to its cause of death; temp, hurt and unknown keys leave Dead unchanged.
    /// </summary>
    void DeadStateChange(string key) {
        if (key.Equals("hunger")) {
            Dead = DeadState.starvation;
        } else if (key.Equals("thirsty")) {
            Dead = DeadState.dehydration;
        } else if (key.Equals("fatigue")) {
            Dead = DeadState.fatigue;
        } else if (key.Equals("stress")) {
            Dead = DeadState.Suicide;
        } else if (key.Equals("alchol")) {
            Dead = DeadState.drinking;
        }
    }
     /// <summary>
     /// Waits 300 in-game minutes, wrapping at 1440 per day (time 1300 on day 4 gives 160 on day
     /// 5), or until a later day, then rechecks whether the need is still fatal.
     /// </summary>
     IEnumerator realDead() {
        int time = (int)GameSystem.Instance.gameData.Time + 300;
        int day = GameSystem.Instance.gameData.Day + (time / 1440);
        time %= 1440;

        yield return new WaitUntil(() => day < GameSystem.Instance.gameData.Day || (time <= GameSystem.Instance.gameData.Time && !(day > GameSystem.Instance.gameData.Day)));

        // After the wait every stat is checked again. isDead is overwritten on each check, so it
        // stays true only when the loop breaks on a fatal stat.
        List<string> keyList = new List<string>(DataManager.Instance.pData.stats.Keys);

       for(int i=0; i< keyList.Count; i++)
        {
            GameSystem.Instance.isDead = DeadCheck(keyList[i]);
            if (GameSystem.Instance.isDead)
            {
                DeadStateChange(DeadKey);
                StopCoroutine(realDead());
                break;
            }
        }
    }

    /// <summary>
    /// Full refresh. setData runs before DeadCheck for each stat, so danger levels are current.
    /// stateNames is cleared first, so sumStat at the end sees only this pass's states. Temperature
    /// and shock deaths are immediate; other fatal needs show their ending dialogue and start
    /// realDead, leaving 300 in-game minutes to recover.
    /// </summary>
    public void AllsetData()//전체 캐릭터 데이터 상황 반영
    {
        stateNames.Clear();
        List<string> keys = new List<string>(DataManager.Instance.pData.stats.Keys);
        for (int i = 0; i < DataManager.Instance.pData.stats.Count; i++) {
            setData(keys[i]);

            GameSystem.Instance.isDying = DeadCheck(keys[i]);
            if (GameSystem.Instance.isDying)
            {
                ShowEndingDialogue(DeadKey);
                if (Dead == DeadState.frozen || Dead == DeadState.heatstroke || Dead == DeadState.shock)
                {
                    GameSystem.Instance.isDead = true;
                }
                else
                {
                    StartCoroutine(realDead());
                }
            }
            else
            {
                StopCoroutine(realDead());
            }
        }
        sumStat();
    }

    /// <summary>
    /// Rebuilds derived attributes from defaults (STR 10, FRI 0, LUK 0, SPD 1.5) plus the modifiers
    /// of every table row whose STATE is active. Example: active rows with STR -2 and -3 and
    /// charSTR 1 give STR 1 + (10 − 5) = 6. SPD takes no permanent gains and never drops below 0.2.
    /// </summary>
    public void sumStat()//최종 스텟 상황 반영
    {
        DataManager.Instance.pData.tSTR = 10;
        DataManager.Instance.pData.tFRI = 0;
        DataManager.Instance.pData.tLUK = 0;
        DataManager.Instance.pData.tSPD = 1.5f;

        string[] parts = null;
        string stateName = null;
        
        
        for (int i = 0; i < GameSystem.Instance.PlayerStateData.Count; i++)
        {
           
            //stateNames에 한번이라도 있는지 확인
            if (stateNames.Contains(GameSystem.Instance.PlayerStateData[i]["STATE"].ToString()))
            {
                stateName = GameSystem.Instance.PlayerStateData[i]["STATE"].ToString();

                DataManager.Instance.pData.tSTR += (int)GameSystem.Instance.PlayerStateData[i]["STR"];
                DataManager.Instance.pData.tFRI += (int)GameSystem.Instance.PlayerStateData[i]["FRI"];
                DataManager.Instance.pData.tLUK += (int)GameSystem.Instance.PlayerStateData[i]["LUK"];

                float result = 0;
                float.TryParse(GameSystem.Instance.PlayerStateData[i]["SPD"].ToString(), out result);
                DataManager.Instance.pData.tSPD += result;

                stateList.Add($"{stateName},{GameSystem.Instance.PlayerStateData[i]["MAINSTAT"]}");
                var hashSet = new HashSet<string>(stateList);
                stateList = new List<string>(hashSet);
            }
        }

        DataManager.Instance.pData.STR = DataManager.Instance.pData.charSTR+ DataManager.Instance.pData.tSTR;
       DataManager.Instance.pData.FRI = DataManager.Instance.pData.charFRI + DataManager.Instance.pData.tFRI;
        DataManager.Instance.pData.LUK = DataManager.Instance.pData.charLUK + DataManager.Instance.pData.tLUK;
        DataManager.Instance.pData.SPD = DataManager.Instance.pData.tSPD;
        if (DataManager.Instance.pData.SPD < 0.2f)
        {
            DataManager.Instance.pData.SPD = 0.2f;
        }
        //다른 스탯이이나 대사가 겹치는 경우
        for (int i = 0; i < stateList.Count; i++) {
            parts = stateList[i].Split(',');
            for (int j = 0; j < stateList.Count; j++) {
                string[] cmp = stateList[j].Split(',');
                if (parts[1].Equals(cmp[1]) && !parts[0].Equals(cmp[0])) {
                    //서로 땡기고 중복 제거
                    stateList[i] = stateList[j];
                    var hashSet = new HashSet<string>(stateList);
                    stateList = new List<string>(hashSet);
                }
            }
        }

        // Each display name is the KOREANAME of the last table row with that STATE; an entry with
        // no such row stays null.
        KoreanState = new string[stateList.Count];
        for (int i = 0; i < stateList.Count; i++) {
            parts = stateList[i].Split(',');
            for (int j = 0; j < GameSystem.Instance.PlayerStateData.Count; j++) {
                if (parts[0].Equals(GameSystem.Instance.PlayerStateData[j]["STATE"].ToString())) {
                    KoreanState[i] = GameSystem.Instance.PlayerStateData[j]["KOREANAME"].ToString();
                }
            }
        }
    }

    /// <summary>
    /// Shows a need's ending dialogue at most once until DeadCheck re-arms it, and never while the
    /// player cannot interact.
    /// </summary>
    void ShowEndingDialogue(string key) {
        if (!PlayerMovement.Instance.CanInteraction()) {
            return;
        }

        if (key.Equals("hunger")) {
            if (!Dia_starvation.setDia) {
                TAO.Dialogue.IngameDialogue.Instance.ShowDialogue(Dia_starvation.Graph);
                Dia_starvation.setDia = true;
            }
        } else if (key.Equals("thirsty")) {
            if (!Dia_dehydration.setDia) {
                TAO.Dialogue.IngameDialogue.Instance.ShowDialogue(Dia_dehydration.Graph);
                Dia_dehydration.setDia = true;
            }
        } else if (key.Equals("fatigue")) {
            if (!Dia_fatigue.setDia) {
                TAO.Dialogue.IngameDialogue.Instance.ShowDialogue(Dia_fatigue.Graph);
                Dia_fatigue.setDia = true;
            }
        } else if (key.Equals("stress")) {
            if (!Dia_Suicide.setDia) {
                TAO.Dialogue.IngameDialogue.Instance.ShowDialogue(Dia_Suicide.Graph);
                Dia_Suicide.setDia = true;
            }
        } else if (key.Equals("alchol")) {
            if(!Dia_drinking.setDia) {
                TAO.Dialogue.IngameDialogue.Instance.ShowDialogue(Dia_drinking.Graph);
                Dia_drinking.setDia = true;
            }
        }
    }

    void Update()
    {
        if (Dead != DeadState.none)
        {
            if (PlayerMovement.Instance.isDeadEnding())
            {
                UImanager.Instance.Showending();
            }
        }
    }

    /// <summary>
    /// One time step: all stats advance first, then weather and temperature add their fixed effects
    /// on top.
    /// </summary>
    public void setPlayer() {
        DataManager.Instance.pData.AllsetStat();
        WeatherValue((int)GameSystem.Instance.gameData.weather);
        TemperValue((int)GameSystem.Instance.gameData.Temp);
    }

    public void FlipPlayer(bool isLeft) {
        if (!isLeft) {
            Player.GetComponent<SpriteRenderer>().flipX = false;
        } else if (isLeft) {
            Player.GetComponent<SpriteRenderer>().flipX = true;
        }
    }

    /// <summary>
    /// Codes come from gameData.weather. Code 1 and unknown codes change nothing, and each change
    /// is clamped by ValueChange.
    /// </summary>
    public void WeatherValue(int weatherNum) { 
        switch (weatherNum ) {
            case 0: //맑음  평온
                DataManager.Instance.pData.stats["stress"].ValueChange(-2);
                break;
            case 1: //비
                break;
            case 2: //눈  위험 불안
                DataManager.Instance.pData.stats["stress"].ValueChange(3);
                DataManager.Instance.pData.stats["fatigue"].ValueChange(3);
                break;
            case 3: //바람 선선함 무난
                DataManager.Instance.pData.stats["stress"].ValueChange(-2);
                break;
            case 4 ://뇌우  공포
                DataManager.Instance.pData.stats["temp"].ValueChange(-0.3f);
                DataManager.Instance.pData.stats["stress"].ValueChange(5);
                DataManager.Instance.pData.stats["fatigue"].ValueChange(5);
                break;
        }
    }

    /// <summary>
    /// Codes 1 to 4 come from gameData.Temp, and other codes leave the stats as they are. Cases 2
    /// and 4 cost the same stress and fatigue but move body temperature in opposite directions.
    /// </summary>
    public void TemperValue(int temperNum) { 
        switch (temperNum)
        {
            case 1:
                DataManager.Instance.pData.stats["temp"].ValueChange(-0.1f);
                DataManager.Instance.pData.stats["stress"].ValueChange(2);
                DataManager.Instance.pData.stats["fatigue"].ValueChange(1);
                break;
            case 2:
                DataManager.Instance.pData.stats["temp"].ValueChange(-0.7f);
                DataManager.Instance.pData.stats["stress"].ValueChange(5);
                DataManager.Instance.pData.stats["fatigue"].ValueChange(5);
                break;
            case 3://적당
                DataManager.Instance.pData.stats["temp"].ValueChange(0.1f);
                DataManager.Instance.pData.stats["stress"].ValueChange(1);
                DataManager.Instance.pData.stats["fatigue"].ValueChange(2);
                break;
            case 4 :
                DataManager.Instance.pData.stats["temp"].ValueChange(0.5f);
                DataManager.Instance.pData.stats["stress"].ValueChange(5);
                DataManager.Instance.pData.stats["fatigue"].ValueChange(5);
                break;
        }
    }

    /// <summary>
    /// True when any stat other than fatigue has Danager above 1.
    /// </summary>
    public bool worstStat()
    {
        List<string> keys = new List<string>(DataManager.Instance.pData.stats.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            if(keys[i].Equals("fatigue"))
            {
                continue;
            }

            if (DataManager.Instance.pData.stats[keys[i]].Danager > 1)
            {
                return true;
            }
        }
        return false;
    }
}
