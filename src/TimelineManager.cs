/*
 * Switches between PlayableDirectors held one per child object, tracking the current one in
 * currentIndex. Awake collects the directors in child order and stops director 0. Start then plays
 * timeline 0 when DataManager's mapSet01 is 0. PlayTimeline resets and hides any open dialogue
 * object, stops and hides the current director, and shows and plays the new one with
 * Time.timeScale set to 1. The quest checks choose timeline indices from DataManager state, and
 * the restart methods resume the current director.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class TimelineManager : MonoBehaviour
{
    public Dictionary<string, List<int>> Timeline;
    /// <summary>
    /// Awake appends to this list, so indices match child order only when the list starts empty.
    /// </summary>
    public List<PlayableDirector> directors;

    public int currentIndex;
    /// <summary>
    /// Reset to dialogue count 0 and hidden by PlayTimeline before any switch; it must carry a
    /// ShowDialog component.
    /// </summary>
    public GameObject currentDialogObj;
    public bool isTimeline;
    private static TimelineManager _instance = null;
    public static TimelineManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(TimelineManager)) as TimelineManager;
                if (_instance == null)
                {
                    Debug.LogError("not");
                }
            }
            return _instance;
        }
    }

    private void Awake()
    {
        currentIndex = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            // A child without a PlayableDirector adds null at its index.
            directors.Add(transform.GetChild(i).GetComponent<PlayableDirector>());
        }
        // currentIndex was just set to 0, so this stops and hides director 0; it also reaches
        // PlayerMovement and MapManager during Awake.
        StopTimeline();
    }
    private void Start()
    {
        Check000();
    }

    public void PlayTimeline(int index)
    {
        if (currentDialogObj != null)
        {
            currentDialogObj.GetComponent<TAO.Dialogue.ShowDialog>().currentDialogcount = 0;
            currentDialogObj.SetActive(false);
        }
        // An index past the end returns after the dialogue object has already been hidden, leaving
        // the current director as it was.
        if (index > directors.Count - 1)
        {
            return;
        }
        // Passing the current index stops that director here and then plays it again below.
        if (directors[currentIndex].gameObject.activeSelf)
        {
            directors[currentIndex].Stop();
            directors[currentIndex].gameObject.SetActive(false);
        }
        isTimeline = true;
        Time.timeScale = 1;
        directors[index].gameObject.SetActive(true);
        directors[index].Play();
        currentIndex = index;
    }
    /// <summary>
    /// Resumes the current director and advances its child ShowDialog's dialogue counter by one;
    /// RestartTimelineScript resumes without advancing it.
    /// </summary>
    public void RestartTimelineDialogue()
    {
        Time.timeScale = 1;
        directors[currentIndex].Play();
        directors[currentIndex].GetComponentInChildren<TAO.Dialogue.ShowDialog>().currentDialogcount++;
    }

    public void RestartTimelineScript()
    {
        Time.timeScale = 1;
        directors[currentIndex].Play();
    }
    /// <summary>
    /// Clears isTimeline and hides the current director; map objects are rechecked only when
    /// PlayerMovement reports that interaction is possible.
    /// </summary>
    public void StopTimeline()
    {
        isTimeline = false;
        directors[currentIndex].Stop();
        directors[currentIndex].gameObject.SetActive(false);
        if (PlayerMovement.Instance.CanInteraction())
        {
            MapManager.Instance.CheckActivatedObjects();
        }
    }
    public void Check000()
    {
        if (DataManager.Instance.mapSet01 == 0)
        {
            PlayTimeline(0);
        }
    }
    /// <summary>
    /// Runs once per save flag: raises hunger to at least 80 (50 becomes 80, 90 stays), plays
    /// timeline 3, then sets the flag so later calls do nothing.
    /// </summary>
    public void CheckQ002()
    {
        if (!DataManager.Instance.q002FirstMoneyAlba)
        {
            if(DataManager.Instance.pData.stats["hunger"].value < 80)
            {
                DataManager.Instance.pData.stats["hunger"].SetValue(80);
            }
            Instance.PlayTimeline(3);
            DataManager.Instance.q002FirstMoneyAlba = true;
        }
    }
    /// <summary>
    /// Money of 500 or more plays timeline 4, anything less plays 7; no money is deducted here.
    /// </summary>
    public void CheckQ003()
    {
        if (DataManager.Instance.money >= 500)
        {
            Instance.PlayTimeline(4);
        }else
        {
            Instance.PlayTimeline(7);
        }
    }
    /// <summary>
    /// Plays timeline 9 when q006Clear is unset and sudden event 0 or 1 has a stored result.
    /// </summary>
    public void CheckQ006()
    {
        if (!DataManager.Instance.q006Clear)
        {
            if (DataManager.Instance.isSuddenResult(0)|| DataManager.Instance.isSuddenResult(1))
            {
                Instance.PlayTimeline(9);
            }
        }
    }
    /// <summary>
    /// index selects an entry of QuestClearMessage.str, which has 17 entries; an index outside
    /// 0..16 throws.
    /// </summary>
    public void ShowQuestClearMsg(int index)
    {
        UImanager.Instance.ShowMessage(QuestClearMessage.str[index]);
    }
}
/// <summary>
/// Message texts read by position through ShowQuestClearMsg, so reordering entries changes which
/// message each caller shows.
/// </summary>
public class QuestClearMessage
{
    public static string[] str = new string[] { 
            "집세(500$)를 냈습니다.\n다음 주 까지는 낡은 원룸에서 생활할 수 있습니다."
            ,"집세를 내지 않았습니다.\n이제 낡은 원룸을 이용할 수 없습니다."     //1
            ,"<color=red>배가 살짝 고파졌습니다.</color>"      //2
            ,"<color=red>약간의 스트레스를 받았습니다.</color>"      //3
            ,"-100$"        //4
            ,"<color=lime>친화력이 약간 올랐습니다.</color>"    //5
            ,"이제 호프집에서 아르바이트를 할 수 있습니다."    //6
            ,"이제 식료품점에서 아르바이트를 할 수 있습니다."    //7
            ,"이제 게임장에 들어갈 수 있습니다.." //8
            ,"이제 게임장에서 아르바이트를 할 수 있습니다." //9
            ,"이제 지거에게서 '훔치기'를 배울 수 있습니다."
            ,"<color=red>배가 많이 고픕니다.</color>" //11
            ,"-100$\n<color=red>악명이 약간 올랐습니다.</color>"//12
            ,"이제 '훔치기'를 어렴풋이 알 것 같습니다."//13
            ,"이제 '훔치기'의 느낌을 알 것 같습니다."//14
            ,"이제 '훔치기'를 할 수 있습니다."//15
        ,string.Empty};
}
