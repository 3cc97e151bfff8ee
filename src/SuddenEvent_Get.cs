/*
 * Turns the loaded sudden-event table into condition records and picks a random event whose
 * conditions hold right now. In Start, initEvent parses each row's comma- and bar-separated text
 * fields into an AcceptSuddenEvent. Each getUsedSuddenEvent call reruns the checks: repeat flag,
 * weekday, hour window, current map, required earlier results and player stats. It marks isActive,
 * collects the matching ids and returns one at random, or -1 when none match. AddResult counts
 * finished events in DataManager's result list, and isNeedResult reads that list back, so
 * completing events can unlock others.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// One stat condition: playerState[0] is the stat key, playerState[1] the threshold as text, and
/// isExceed chooses strictly greater (true) or strictly less (false).
/// </summary>
[Serializable]
public class ChoicePlayerState
{
    public string[] playerState;
    public bool isExceed;
    public ChoicePlayerState()
    {
        // Two slots, so the parser can write the key and threshold straight into index 0 and 1.
        playerState = new string[2];
    }
}

/// <summary>
/// One parsed event and its trigger conditions; an empty week, place, needResult or playerState
/// list, or a times list shorter than two, means that condition does not restrict the event.
/// </summary>
[Serializable]
public class AcceptSuddenEvent //실행된 이벤트
{
    public int id; //이벤트ID
    public bool isActive; //이벤트 유효성
    /// <summary>
    /// Only read by isRepeat: with isRepeat false the event qualifies only while this is 0.
    /// </summary>
    public int count; //이미 수행했을경우의 기억용변수
    /// <summary>
    /// When true, isRepeat returns false, so getUsedSuddenEvent never picks this event.
    /// </summary>
    public bool isLikedObject; // true면 특정오브젝트에서만 발생
    public bool isRepeat; //재수행유무
    #region 조건검사
    /// <summary>
    /// Each entry is an event id optionally followed by a minimum completion count, split from text
    /// such as "3,2".
    /// </summary>
    public List<string[]> needResult; //필요 결과변수
    public List<int> week; //필요 요일변수
    /// <summary>
    /// Either empty or exactly [startHour, endHour], both bounds inclusive in isTimes.
    /// </summary>
    public List<int> times; //필요 시간변수
    /// <summary>
    /// Map numbers kept as text and compared with MapManager's currentMapNum printed as a string.
    /// </summary>
    public List<string> place; //필요 장소변수
    public List<ChoicePlayerState> playerState; //플레이어 지표
    #endregion

    /// <summary>
    /// Lists start empty so that a field left blank in the table imposes no restriction.
    /// </summary>
    public AcceptSuddenEvent()
    {
        isActive = false;
        times = new List<int>();
        week = new List<int>();
        playerState = new List<ChoicePlayerState>();
        place = new List<string>();
        needResult = new List<string[]>();
        count = 0;
    }
}

/// <summary>
/// Completion record for one event id; count is how many times AddResult has recorded it.
/// </summary>
[Serializable]
public class SuddenResultclass //돌발게임결과
{
    public int id; // 아이디
    public int count; // 횟수

    public SuddenResultclass()
    {

    }
}

public class SuddenEvent_Get : MonoBehaviour
{
    public List<AcceptSuddenEvent> suddenEventList = new List<AcceptSuddenEvent>(); //이벤트목록
    /// <summary>
    /// Rebuilt on each getUsedSuddenEvent call; it holds event ids, not indexes into
    /// suddenEventList.
    /// </summary>
    public List<int> usedSuddenEvent = new List<int>(); //사용된 이벤트목록

    private static SuddenEvent_Get _instance = null;
    /// <summary>
    /// Found in the scene on first access and cached; when no instance exists, it logs an error and
    /// returns null.
    /// </summary>
    public static SuddenEvent_Get Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(SuddenEvent_Get)) as SuddenEvent_Get;
                if (_instance == null)
                {
                    Debug.LogError("not");
                }
            }
            return _instance;
        }
    }
    
    /// <summary>
    /// Parsing reads SuddenEvent.Instance.data here, so that table must be filled before this Start
    /// runs and before getUsedSuddenEvent is called.
    /// </summary>
    void Start()
    {
        initEvent();
    }
    /// <summary>
    /// Appends one AcceptSuddenEvent per row in table order; int.Parse on id, week days and
    /// startTime throws on non-numeric text, which stops the remaining rows from loading.
    /// </summary>
    private void initEvent()
    {
        ChoiceList choices = SuddenEvent.Instance.data;
        for (int i = 0; i < choices.list.Count; i++)
        {
            AcceptSuddenEvent sudden = new AcceptSuddenEvent();
            sudden.week = new List<int>();
            sudden.id = int.Parse(choices.list[i].id);
            sudden.isLikedObject = choices.list[i].isLinkedObject;
            sudden.isRepeat = choices.list[i].isRepeat;
            if (choices.list[i].week != null && !choices.list[i].week.Equals(string.Empty))
            {
                // "1,3" becomes week [1,3]; isWeek compares these with the game weekday plus one.
                string[] days = choices.list[i].week.Split(',');
                for (int j = 0; j < days.Length; j++)
                {
                    sudden.week.Add(int.Parse(days[j]));
                }
            }
            if (choices.list[i].playerState != null && choices.list[i].playerState != string.Empty)
            {
                // With '|', each part of text such as "str>10|luk<5" becomes its own condition,
                // and isPlayerState later requires all of them.
                if (choices.list[i].playerState.IndexOf('|') > -1)
                {
                    string[] parts = choices.list[i].playerState.Split('|');
                    for(int j=0; j< parts.Length; j++)
                    {
                        string[] sides= null;
                        ChoicePlayerState choicePS = new ChoicePlayerState();
                        // A part with neither '>' nor '<' is skipped, as in the single-condition
                        // branch.
                        if (parts[j].IndexOf('>') > -1)
                        {
                            // "str>10" splits into ["str","10"]; only the first two pieces are
                            // kept.
                            sides = parts[j].Split('>');
                            choicePS.isExceed = true;
                        }
                        else if (parts[j].IndexOf('<') > -1)
                        {
                            sides = parts[j].Split('<');
                            choicePS.isExceed = false;
                        }
                        if (sides != null)
                        {
                            choicePS.playerState[0] = sides[0].Trim();
                            choicePS.playerState[1] = sides[1].Trim();
                            sudden.playerState.Add(choicePS);
                        }
                    }
                }else
                {
                    // Same parsing for a single condition: text with neither '>' nor '<' adds
                    // nothing, leaving the event without a stat restriction.
                    string[] sides = null;
                    ChoicePlayerState choicePS = new ChoicePlayerState();
                    if (choices.list[i].playerState.IndexOf('>') > -1)
                    {
                        sides = choices.list[i].playerState.Split('>');
                        choicePS.isExceed = true;
                    }
                    else if (choices.list[i].playerState.IndexOf('<') > -1)
                    {
                        sides = choices.list[i].playerState.Split('<');
                        choicePS.isExceed = false;
                    }
                    if (sides != null)
                    {
                        choicePS.playerState[0] = sides[0].Trim();
                        choicePS.playerState[1] = sides[1].Trim();
                        sudden.playerState.Add(choicePS);
                    }
                }
            }

            // An empty startTime means no hour window; an empty or bad endTime becomes 0, which
            // makes the hour window fail unless the start is 0 too.
            if (choices.list[i].startTime != null && !choices.list[i].startTime.Equals(string.Empty))
            {
                // A startTime of "9" and an endTime of "18" give times [9,18], an inclusive hour
                // window.
                sudden.times.Add(int.Parse(choices.list[i].startTime));
                int endTime=0;
                int.TryParse(choices.list[i].endTime, out endTime);
                sudden.times.Add(endTime);
            }

            if (choices.list[i].place != null && !choices.list[i].place.Equals(string.Empty))
            {
                // "1, 4" becomes ["1","4"] after trimming, and a single place is trimmed as well,
                // so spaces in the table do not break the text match in isPlace.
                if (choices.list[i].place.IndexOf(',')>-1)
                {
                    string[] places = choices.list[i].place.Split(',');
                    for (int j = 0; j < places.Length; j++)
                    {
                        sudden.place.Add(places[j].Trim());
                    }
                }else
                {
                    sudden.place.Add(choices.list[i].place.Trim());
                }
            }

            // Assigned only when needResult text exists; otherwise the constructor's empty list
            // stays and the requirement passes.
            List<string[]> list = new List<string[]>();
            if (choices.list[i].needResult != null&& !choices.list[i].needResult.Equals(string.Empty))
            {
                if (choices.list[i].needResult.IndexOf('|') > -1)
                {
                    // "3,2|5" gives [["3","2"],["5"]]: event 3 recorded at least twice and event 5
                    // recorded at all.
                    string[] row = choices.list[i].needResult.Split('|');
                    for(int j=0; j < row.Length; j++)
                    {
                        string[] result = row[j].Split(',');
                        list.Add(result);
                    }
                }else
                {
                    string[] result = choices.list[i].needResult.Split(',');
                    list.Add(result);
                }
                sudden.needResult = list;
            }
            suddenEventList.Add(sudden);
        }
    }
    /// <summary>
    /// Increments the stored count for id, or appends a new record with count 1 (0 incremented
    /// once) when no record matches; with duplicate ids only the first is incremented.
    /// </summary>
    public void AddResult(int id)
    {
        SuddenResultclass newResult = new SuddenResultclass();
        bool found = false;
        int index = 0;
        if (DataManager.Instance.suddenResultList != null)
        {
            for(int i=0; i< DataManager.Instance.suddenResultList.Count; i++)
            {
                if(DataManager.Instance.suddenResultList[i].id == id)
                {
                    found = true;
                    index = i;
                    break;
                }else
                {
                    found = false;
                }
            }
        }
        if (found)
        {
            DataManager.Instance.suddenResultList[index].count++;
        }else
        {
            newResult.id = id;
            newResult.count++;
            DataManager.Instance.suddenResultList.Add(newResult);
        }
    }
    /// <summary>
    /// Linked-object events never pass; a repeatable event passes, and a one-time event passes only
    /// while its count is 0. A failure is written to the debug log.
    /// </summary>
    bool isRepeat(AcceptSuddenEvent sudden)
    {
        bool value = false;

        if (sudden.isLikedObject)
        {
            return false;
        }

        if(!sudden.isRepeat && sudden.count == 0)
        {
            value = true;
        }else if (sudden.isRepeat)
        {
            value = true;
        }
        if (!value)
        {
            Debug.Log(sudden.id + " 반복체크 : " + value);
        }
        return value;
    }
    /// <summary>
    /// weekDay is cast to int and offset by one, so a weekDay of 0 matches table day 1; any listed
    /// day matching is enough, and an empty list passes.
    /// </summary>
    bool isWeek(AcceptSuddenEvent sudden)
    {
        bool value = false;
        if (sudden.week != null && sudden.week.Count > 0)
        {
            for (int i = 0; i < sudden.week.Count; i++)
            {
                if((int)GameSystem.Instance.gameData.weekDay+1 == sudden.week[i])
                {
                    value = true;
                    break;
                }else
                {
                    value = false;
                }
            }
        }else
        {
            value = true;
        }
        return value;
    }
    /// <summary>
    /// gameData.Time is cast to int and divided by 60 in integer math, so 545 becomes hour 9 and
    /// passes a [9,18] window; hour 18 also passes because both bounds are inclusive.
    /// </summary>
    bool isTimes(AcceptSuddenEvent sudden)
    {
        bool value = false;
        if (sudden.times != null && sudden.times.Count > 1)
        {
            int time = (int)GameSystem.Instance.gameData.Time / 60;
            if (time >= sudden.times[0] && time <= sudden.times[1])
            {
                value = true;
            }else
            {
                value = false;
            }
        }else
        {
            value = true;
        }
        return value;
    }
    /// <summary>
    /// Any listed place equal to the current map number's text passes; the match is exact string
    /// comparison, so the table text must equal how the number prints.
    /// </summary>
    bool isPlace(AcceptSuddenEvent sudden)
    {
        bool value = false;
        if (sudden.place != null && sudden.place.Count > 0)
        {
            for (int i = 0; i < sudden.place.Count; i++)
            {
                if(sudden.place[i].Equals(MapManager.Instance.currentMapNum.ToString()))
                {
                    value = true;
                    break;
                }else
                {
                    value = false;
                }
            }
        }else
        {
            value = true;
        }
        return value;
    }
    /// <summary>
    /// Each requirement needs a stored record with the same id and a count at least the required
    /// one; the first unmet requirement fails the whole check. For example, ["3","2"] against a
    /// stored {id 3, count 1} fails. With no requirements, or a null result list, the check passes.
    /// </summary>
    bool isNeedResult(AcceptSuddenEvent sudden)
    {
        bool value = false;
        // A requirement is met only by a stored result, so with none stored it is not met.
        if (sudden.needResult != null && DataManager.Instance.suddenResultList != null 
            && sudden.needResult.Count>0)
        {
            bool found = false;
            for (int i = 0; i < sudden.needResult.Count; i++)
            {
                found = false;
                // An entry with no comma has no count, and any stored count meets it.
                string id = sudden.needResult[i][0].Trim();
                int count = 0;
                if (sudden.needResult[i].Length > 1)
                    int.TryParse(sudden.needResult[i][1], out count);
                for (int j = 0; j < DataManager.Instance.suddenResultList.Count; j++)
                {
                    if (id.Equals(DataManager.Instance.suddenResultList[j].id.ToString())
                        && DataManager.Instance.suddenResultList[j].count >= count)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    value = found;
                    break;
                }else
                {
                    value = found;
                }
            }
        }else
        {
            value = true;
        }
        if (!value)
        {
            Debug.Log(sudden.id + " 필요퀘체크 : " + value);
        }
        return value;
    }
    /// <summary>
    /// Keys present in pData.stats are compared with that stat's value, and other keys fall through
    /// to StatSuccess. The comparisons are strict, so "x&gt;10" fails when the value is exactly 10.
    /// </summary>
    bool isPlayerState(AcceptSuddenEvent sudden)
    {
        bool value = false;
        if (sudden.playerState!=null&& sudden.playerState.Count>0)
        {
            // Every condition must hold: the first that fails decides the result.
            for(int i=0; i < sudden.playerState.Count; i ++)
            {
                string key = sudden.playerState[i].playerState[0].Trim();
                int threshold = 0 ;
                // A threshold that is not a number becomes 0.
                int.TryParse(sudden.playerState[i].playerState[1].Trim(), out threshold);
                if (DataManager.Instance.pData.stats.ContainsKey(key))
                {
                    if (sudden.playerState[i].isExceed) // true 면 이상 검색
                    {
                        if(DataManager.Instance.pData.stats[key].value > threshold)
                        {
                            value = true;
                        }else
                        {
                            value = false;
                        }
                    }else
                    {
                        if (DataManager.Instance.pData.stats[key].value < threshold)
                        {
                            value = true;
                        }
                        else
                        {
                            value = false;
                        }
                    }
                }
                else
                {
                    // For a key that is not in stats, the result comes only from the four fixed
                    // player fields.
                    value =StatSuccess(key, threshold, sudden.playerState[i].isExceed);
                }
                if (!value)
                {
                    break;
                }
            }
        }
        else
        {
            value = true;
        }
        return value;
    }
    /// <summary>
    /// Fallback for the fixed fields STR, FRI, LUK and karma, keyed "str", "fri", "luk" and
    /// "karma". An empty key passes, while any other unknown key, or a comparison that does not
    /// hold, returns false.
    /// </summary>
    bool StatSuccess(string stat,int value,bool isExceed)
    {
        if(stat.Equals(string.Empty)||stat == null)
        {
            return true;
        }
        if (isExceed)
        {
            if (stat == "str")
            {
                if (DataManager.Instance.pData.STR > value)
                {
                    return true;
                }
            }
            else if (stat.Equals("fri"))
            {
                if (DataManager.Instance.pData.FRI > value)
                {
                    return true;
                }
            }
            else if (stat.Equals("luk"))
            {
                if (DataManager.Instance.pData.LUK > value)
                {
                    return true;
                }
            }else if (stat.Equals("karma"))
            {
                if (DataManager.Instance.pData.karma > value)
                {
                    return true;
                }
            }
        }
        else
        {
            if (stat == "str")
            {
                if (DataManager.Instance.pData.STR < value)
                {
                    return true;
                }
            }
            else if (stat.Equals("fri"))
            {
                if (DataManager.Instance.pData.FRI < value)
                {
                    return true;
                }
            }
            else if (stat.Equals("luk"))
            {
                if (DataManager.Instance.pData.LUK < value)
                {
                    return true;
                }
            }
            else if (stat.Equals("karma"))
            {
                if (DataManager.Instance.pData.karma < value)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 사용 가능한 이벤트 지정 매칭확인용
    /// </summary>
    private void SetusedList()
    {
        // Because the && chain stops at the first failing check, later checks and their debug logs
        // are skipped for that event; isActive is rewritten for every event on each call.
        for (int i=0; i < suddenEventList.Count; i ++)
        {
            if (isRepeat(suddenEventList[i]) &&
                isWeek(suddenEventList[i]) &&
                isTimes(suddenEventList[i]) &&
                isPlace(suddenEventList[i]) &&
                isNeedResult(suddenEventList[i]) &&
                isPlayerState(suddenEventList[i])
                )
            {
                suddenEventList[i].isActive = true;
            }else
            {
                suddenEventList[i].isActive = false;
            }
        }
    }
    /// <summary>
    /// 매칭된 이벤트 인덱스 목록 생성
    /// </summary>
    private void GetusedList()
    {
        // A fresh list each call, so ids from earlier calls do not linger; the active flags are
        // recomputed first.
        usedSuddenEvent = new List<int>();
        SetusedList();
        for (int i = 0; i < suddenEventList.Count; i++)
        {
            if (suddenEventList[i].isActive)
            {
                usedSuddenEvent.Add(suddenEventList[i].id);
            }
        }
    }
    /// <summary>
    /// Picks an event id, not a list index, uniformly with the int Random.Range, whose upper bound
    /// is exclusive: three matches give index 0, 1 or 2. With no match it returns -1.
    /// </summary>
    public int getUsedSuddenEvent()
    {
        int index = 0;
        GetusedList();
        if (usedSuddenEvent.Count > 0)
        {
            index = UnityEngine.Random.Range(0, usedSuddenEvent.Count);
        }else
        {
            return -1;
        }
        return usedSuddenEvent[index];
    }
}
