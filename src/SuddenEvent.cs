/*
 * Runs encounter events. Choice and result tables are read from JSON resources at Awake. ShowQuest
 * fills the encounter UI with one button per answer whose requirement the player meets, and each
 * button carries that answer's result values. Given a result id, Setresult swaps the answer
 * buttons for an exit button, shows the result text and applies each reward through SetValue to
 * stats, money, inventory, karma or death state. SuddenStart picks an event, shows a prompt and
 * opens it one second later through QuestHide, while SuddenExit clears the lists and resets the
 * UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using TAO.Dialogue;

public class SuddenEvent : MonoBehaviour
{
    static SuddenEvent _instance = null;

    /// <summary>
    /// Caches the instance on first access and falls back to a scene search. If none exists, it
    /// logs and returns null.
    /// </summary>
    public static SuddenEvent Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(SuddenEvent)) as SuddenEvent;
                if (_instance == null)
                {
                    Debug.LogError("not");
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Prefab cloned once for each shown answer. It must carry SuddenButton, Button and a child
    /// Text.
    /// </summary>
    public GameObject questBtn;

    /// <summary>
    /// Event index held between SuddenStart and the delayed QuestHide. It is reset to 0 after use.
    /// </summary>
    public int Qnum;                                                                        //question Number

    public ChoiceList data = new ChoiceList();                                              //버튼이 출력될 데이터
    public ResultList resultData = new ResultList();                                        //버튼 결과

    /// <summary>
    /// Result values per answer, indexed by original answer position. ShowQuest fills it and
    /// ButtonData reads it.
    /// </summary>
    private List<List<int[]>> resultValue = new List<List<int[]>>();                        //버튼 결과
    /// <summary>
    /// Reward key/value pairs of the last matched result. Setresult fills it and SuddenExit clears
    /// it.
    /// </summary>
    private List<string[]> resultReward = new List<string[]>();                             //받을 reward
    /// <summary>
    /// Requirement per answer: the first entry is a stat key, "cost" or "hasItem", followed by a
    /// threshold or by item type numbers.
    /// </summary>
    private List<string[]> answerRequiredValue = new List<string[]>();                      //버튼이 관할 요구값

    /// <summary>
    /// Answer buttons created by ShowQuest. SetExitBtn destroys them.
    /// </summary>
    List<GameObject> btnList = new List<GameObject>();

    private void Awake()
    {
        // Both tables replace the field initializers and must be loaded before ShowQuest or
        // Setresult runs.
        string choiceJson = JsonReader.LoadResourceTextfile("SuddenChoice");                     //데이터를 불러옴
        data = JsonUtility.FromJson<ChoiceList>(choiceJson);                                     //데이터를 불러옴
        string resultJson = JsonReader.LoadResourceTextfile("SuddenResult");                    //데이터를 불러옴
        resultData = JsonUtility.FromJson<ResultList>(resultJson);                              //데이터를 불러옴
    }

    /// <summary>
    /// 퀘스트 처럼 보이게 바꾸기
    /// </summary>
    /// <param name="eventNum">이벤트 넘버</param>

    public void testSud(int eventNum)
    {
        // Opens an event directly by index, skipping SuddenEvent_Get selection and the one-second
        // prompt. Only the upper bound is checked.
        if (!PlayerMovement.Instance.CanInteraction())
            return;
        if (eventNum >= data.list.Count)
        {
            Debug.LogError("SuddenEvent oversize!");
            return;
        }

        ShowQuest(eventNum);
        // Marks an event as open, and SuddenExit clears the mark.
        GameSystem.Instance.isSuddenEvent = true;
    }

    /// <summary>
    /// 본격적 퀘스트 시작
    /// </summary>
    public void SuddenStart()
    {
        if (!PlayerMovement.Instance.CanInteraction())
            return;
        // A return of -1 means no event is available, so nothing opens.
        int eventNum = SuddenEvent_Get.Instance.getUsedSuddenEvent();
        if (eventNum >= data.list.Count)
        {
            Debug.LogError("SuddenEvent oversize!");
            return;
        }
        else if (eventNum == -1)
            return;

        Qnum = eventNum;
        IngameDialogue.Instance.ShowInteractionSudden();

        // Invoke finds QuestHide by its string name, so renaming that method silently breaks the
        // delay.
        Invoke("QuestHide", 1f);
    }

    public void QuestHide()
    {
        IngameDialogue.Instance.HideInteractionSudden();
        ShowQuest(Qnum);
        GameSystem.Instance.isSuddenEvent = true;
        Qnum = 0;
    }

    public void SuddenExit()
    {
        // resultValue and answerRequiredValue are emptied so nothing from this event reaches the
        // next one.
        resultValue.Clear();
        if (resultReward != null)
        {
            resultReward.Clear();
        }
        answerRequiredValue.Clear();

        // Destroy is deferred to the end of the frame, so childCount stays constant during the
        // loop and every child is reached.
        for (int i = 0; i < UImanager.Instance.suddenButtonGroup.transform.childCount; ++i)
        {
            Destroy(UImanager.Instance.suddenButtonGroup.transform.GetChild(i).gameObject);             //자식을 다 삭제
        }

        UImanager.Instance.suddenEvent.enabled = false;
        // Restores the choice panel and hides the result panel, so the next event opens on the
        // choice view.
        UImanager.Instance.suddenChoice.SetActive(true);
        UImanager.Instance.suddenResult.SetActive(false);
        GameSystem.Instance.isSuddenEvent = false;
    }

    public void ShowQuest(int currentNum)
    {
        // Result arrays are stored before buttons are built, because ButtonData reads them by
        // answer index.
        resultValue = JsonReader.SetResultArray(data.list[currentNum].result);              //결과값을 가르킴

        UImanager.Instance.suddenEvent.enabled = true;
        UImanager.Instance.suddenEvetQuest.text = data.list[currentNum].text.ToString();

        for (int i = 0; i < data.list[currentNum].answerText.Length; i++)                   //버튼 갯수
        {
            // Answers without a requirement always get a button. An answer with one gets a button
            // only when it is met, so the on-screen order can skip indices, and quest.number keeps
            // the original index.
            if (data.list[currentNum].answerHasRequire[i])                                  //require이 있다면? ex) str(adorable)가 몇이상
            {
                // The whole requirement table is parsed again for each required answer and indexed
                // by i, so it needs one entry per answer.
                answerRequiredValue = JsonReader.SetanswerRequired(data.list[currentNum].answerRequiredValue);
                bool btnActive = false;
                if (answerRequiredValue[i][0] != "hasItem")
                {
                    int threshold = 0;
                    // A non-numeric threshold parses as 0. For example, ["str","5"] needs STR of 6
                    // or more, because IsButtonActive uses strict greater-than.
                    int.TryParse(answerRequiredValue[i][1], out threshold);
                    btnActive = IsButtonActive(answerRequiredValue[i][0], threshold);
                }
                else
                {
                    // Entries after "hasItem" are item type numbers, and the button shows if any
                    // inventory item matches any of them. For example, ["hasItem","3","7"] passes
                    // with one item of type 7. An empty inventory never passes.
                    for (int reqVal = 1; reqVal < answerRequiredValue[i].Length; reqVal++)
                    {
                        for (int invItemVal = 0; invItemVal < Inventory.Instance.items.Count; invItemVal++)
                        {
                            int itemType = 0;
                            int.TryParse(answerRequiredValue[i][reqVal], out itemType);
                            if (Inventory.Instance.items[invItemVal].typeNum == itemType)
                            {
                                btnActive = true;
                                break;
                            }
                            else
                                btnActive = false;
                        }
                        if (btnActive)
                            break;
                    }
                }

                if (btnActive)
                {
                    // The listener captures the quest variable of this iteration, so each button
                    // calls its own ClickButton.
                    SuddenButton quest = GameObject.Instantiate(questBtn, UImanager.Instance.suddenButtonGroup.transform, false).
                        GetComponent<SuddenButton>();
                    Text text = quest.transform.GetComponentInChildren<Text>();
                    text.text = data.list[currentNum].answerText[i].ToString();
                    quest.number = i;
                    quest.values = ButtonData(i);
                    btnList.Add(quest.gameObject);
                    quest.GetComponent<Button>().onClick.AddListener(() => quest.ClickButton());
                }
                else
                    continue;
            }
            else
            {
                // Built the same way as a required answer that passes, with no check.
                SuddenButton quest = GameObject.Instantiate(questBtn, UImanager.Instance.suddenButtonGroup.transform, false).
                    GetComponent<SuddenButton>();
                Text text = quest.transform.GetComponentInChildren<Text>();
                text.text = data.list[currentNum].answerText[i].ToString();
                quest.number = i;
                quest.values = ButtonData(i);
                btnList.Add(quest.gameObject);
                quest.GetComponent<Button>().onClick.AddListener(() => quest.ClickButton());
            }
        }
    }


    //RequireData의 result값은 text여서 바꿔줘야됨. require 체크
    public bool IsButtonActive(string key, int value)
    {
        // Compares a value against the threshold with strict greater-than. str, fri and luk read
        // pData fields, cost reads money, and any other key is looked up in the pData.stats
        // dictionary. An empty or unknown key returns false.
        List<string> statList = new List<string>(DataManager.Instance.pData.stats.Keys);
        if (key.Equals(string.Empty) || key == null)
            return false;
        if (key == "str")
        {
            if (DataManager.Instance.pData.STR > value)
                return true;
            return false;
        }
        if (key.Equals("fri"))
        {
            if (DataManager.Instance.pData.FRI > value)
                return true;
            return false;
        }
        if (key.Equals("luk"))
        {
            if (DataManager.Instance.pData.LUK > value)
                return true;
            return false;
        }
        // For example, cost 100 passes only when money is 101 or more.
        if (key.Equals("cost"))
        {
            if (DataManager.Instance.money > value)
                return true;
            return false;
        }
        for (int i = 0; i < statList.Count; i++)
        {
            if (key.Equals(statList[i]))
            {
                if (DataManager.Instance.pData.stats[statList[i]].value > value)
                    return true;
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Destroys only the buttons tracked in btnList and clears the list, then shows the exit button
    /// as the only choice on the result screen.
    /// </summary>
    public void SetExitBtn()
    {
        for (int i = 0; i < btnList.Count; i++)
        {
            Destroy(btnList[i]);
        }
        btnList.Clear();
        UImanager.Instance.btnSuddenExit.gameObject.SetActive(true);
    }

    #region result

    public void Setresult(string id)
    {
        // Linear search by id. Only the first match is applied, and nothing changes if no row
        // matches.
        for (int i = 0; i < resultData.list.Count; i++)
        {
            if (id.Equals(resultData.list[i].id))
            {
                resultReward = JsonReader.ResultReward(resultData.list[i].resultReward);

                SetExitBtn();
                // Text before the first <b> is the narrative, and every later part is joined back
                // with its <b> restored as the reward summary. For example, "A<b>B<b>C" gives "A"
                // and "<b>B<b>C".
                string[] parts = resultData.list[i].text.Split(new string[] { "<b>" }, StringSplitOptions.None);           //리워드 항목을 가려냄
                UImanager.Instance.suddenResultText.text = parts[0];                                                         //SuddenResult text
                string rewardText = string.Empty;
                for (int reward = 1; reward < parts.Length; reward++)
                {
                    rewardText += "<b>" + parts[reward];
                }
                UImanager.Instance.suddenEventResult.text = rewardText;
                if (resultReward != null)
                {
                    for (int t = 0; t < resultReward.Count; t++)
                    {
                        // The key is trimmed but the value is passed unchanged. The result id goes
                        // along for isSave.
                        string key = resultReward[t][0];
                        key = key.Trim();
                        string value = resultReward[t][1];
                        SetValue(value, key, id);
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// 인카운터에 활성화될 값
    /// </summary>
    /// <param name="value">수치</param>
    /// <param name="key">변수</param>
    public void SetValue(string value, string key, string id)
    {
        // Applies one reward by key. Amounts that fail to parse become 0, so a malformed additive
        // reward changes nothing.
        List<string> statList = new List<string>(DataManager.Instance.pData.stats.Keys);
        if (key.Equals("str"))
        {
            int amount = 0;
            int.TryParse(value, out amount);
            DataManager.Instance.pData.UsedStatItem(key, amount);
        }
        else if (key.Equals("fri"))
        {
            int amount = 0;
            int.TryParse(value, out amount);
            DataManager.Instance.pData.UsedStatItem(key, amount);
        }
        else if (key.Equals("luk"))
        {
            int amount = 0;
            int.TryParse(value, out amount);
            DataManager.Instance.pData.UsedStatItem(key, amount);
        }
        else if (key.Equals("moneyPercent"))
        {
            int amount = 0;
            int.TryParse(value, out amount);
            // Takes a percentage of current money with integer division. For example, 250 money at
            // 10 adds 25, and at 3 adds 7 because the remainder is dropped.
            amount = DataManager.Instance.money * amount / 100;
            DataManager.Instance.MoneyAdd(amount);
        }
        else if (key.Equals("moneyValue"))
        {
            int amount = 0;
            int.TryParse(value, out amount);
            DataManager.Instance.MoneyAdd(amount);
        }
        else if (key.Equals("itemAdd"))
        {
            int itemNum = 0;
            int.TryParse(value, out itemNum);
            Inventory.Instance.AddItem(itemNum);
        }
        else if (key.Equals("itemRemove"))      //개수
        {
            // Value formats: "itemOR/count/a|b" repeats RemoveItems with the list count times.
            // Otherwise the value is either "|"-joined "itemtype/count/type" groups, a single such
            // group, or a state name.
            string[] parts = value.Split('/');
            if (parts[0].Equals("itemOR"))
            {
                int count = 0;
                int.TryParse(parts[1], out count);
                string[] itemInfo = parts[2].Split('|');
                for (int removeitem = 0; removeitem < count; removeitem++)
                    Inventory.Instance.RemoveItems(itemInfo);                              //~~ 중 하나 products(12000)/eventProduct(15011) 인 값으로 돌려줌
            }
            else
            {
                parts = value.Split('|');
                // With several groups, any group not starting with itemtype is skipped.
                if (parts.Length > 1)                                                 //| 값이 있다
                {
                    for (int i = 0; i < parts.Length; i++)
                    {
                        string[] info = parts[i].Split('/');                          //str(아이템분류넘버, 갯수, 신맛)
                        if (info[0].Equals("itemtype"))
                        {
                            int count = 0;
                            int.TryParse(info[1], out count);
                            for (int itemtypeRemove = 0; itemtypeRemove < count; itemtypeRemove++)
                                Inventory.Instance.RemoveItemType(int.Parse(info[2]));                      //타입파일 넘버에 맞춰서 아이템 개수 돌림
                        }
                    }
                }
                else                                                                //| 값이 없음
                {

                    parts = value.Split('/');                                         //str(아이템분류넘버, 갯수, 신맛)
                    if (parts[0].Equals("itemtype"))
                    {
                        int count = 0;
                        int.TryParse(parts[1], out count);
                        for (int itemtypeRemove = 0; itemtypeRemove < count; itemtypeRemove++)
                            Inventory.Instance.RemoveItemType(int.Parse(parts[2]));                                   //타입파일 넘버에 맞춰서 아이템 개수 돌림
                    }
                    else
                    {
                        // The text before the first '/' is passed as a state name.
                        Inventory.Instance.RemoveItemState(parts[0]);
                    }
                }
            }
        }
        else if (key.Equals("isSave"))
        {
            // Records the result id itself, not the value, and a non-numeric id records 0.
            int resultId = 0;
            int.TryParse(id, out resultId);
            SuddenEvent_Get.Instance.AddResult(resultId);
        }
        else if (key.Equals("karma"))
        {
            int amount = 0;
            int.TryParse(value, out amount);
            DataManager.Instance.pData.karma += amount;
        }
        else if (key.Equals("deadID"))
        {
            int deadId = 0;
            int.TryParse(value, out deadId);
            // The number is cast to DeadState, so it must match that enum's values. isDead is set
            // alongside it.
            PlayerManager.Instance.Dead = (DeadState)deadId;
            GameSystem.Instance.isDead = true;
        }
        else
        {
            // Remaining keys are matched against the stat dictionary keys, and an unmatched key is
            // ignored.
            for (int i = 0; i < statList.Count; i++)
            {
                int amount = 0;
                int.TryParse(value, out amount);
                if (key.Equals(statList[i]))
                {
                    DataManager.Instance.pData.stats[statList[i]].usedItem(amount);
                }
            }
        }
    }

    /// <summary>
    /// button에서 받아오기
    /// </summary>
    /// <param name="n">버튼 number</param>
    /// <returns></returns>
    public List<int[]> ButtonData(int n)
    {
        // Returns the result list for an original answer index. It is valid only after ShowQuest
        // has run for the current event.
        return resultValue[n];
    }
    #endregion
}
