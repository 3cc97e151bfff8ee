/*
 * Runs the part-time job flow on the UI side. DialogueAlba starts a job through the chosen
 * AlbaNPC, and DialogueAlbaEnd applies the outcome, takes the NPC's changeValue and sets
 * albaStart. Update then shows the panel and, for about three seconds, fills random Txt_Alba slots
 * with stat changes and NPC lines. When that ends, endAlba hides the panel, and a second later
 * showAlbaMessage shows a reward summary that is hidden three seconds after that. albaResult,
 * changeValue and keyList carry the outcome between these steps, and DialogueAlba must set
 * currentAlba before the other job calls use it.
 */
using System.Collections.Generic;
using TAO.Dialogue;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class Alba : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake from the images under BlackPanel. Index 0 is shown with every job and index
    /// currentAlba + 1 is the current NPC's panel, so the array needs one more entry than there are
    /// job NPCs.
    /// </summary>
    public Image[] albaimage;
    public int currentAlba = 0; // 현재 NPC index
    public bool albaStart = false; // alba 액션 시작 판정
    Dictionary<string, int> changeValue = new Dictionary<string, int>();

    public Text[] albaText; // 변경값 보여주는 연출
    /// <summary>
    /// Working copy of the changeValue keys; GetKey blanks each entry it uses, so a stat is shown
    /// at most once per animation.
    /// </summary>
    public List<string> keyList = new List<string>();
    float animTime = 0f;
    bool isStatTxt = false;

    /// <summary>
    /// Outcome code from AlbaEnd: 0 success, 1 failure, 2 success with level up, and -1 when
    /// nothing is pending.
    /// </summary>
    private int albaResult = -1;

    private static Alba _instance = null;
    /// <summary>
    /// Finds the component in the scene on first use and caches it; if there is none, it logs an
    /// error and returns null.
    /// </summary>
    public static Alba Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Alba)) as Alba;

                if (_instance == null)
                    Debug.LogError("not");
            }

            return _instance;
        }
    }
    void Awake()
    {
        albaStart = false;
        albaimage = transform.Find("BlackPanel").GetComponentsInChildren<Image>();
        albaText = this.gameObject.transform.Find("Txt_Alba").GetComponentsInChildren<Text>();
        for (int i = 0; i < albaText.Length; i++)
        {
            albaText[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < albaimage.Length; i++)
        {
            albaimage[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Called every frame while albaStart is set; checking the NPC's image makes the setup run only
    /// on the first of those frames.
    /// </summary>
    void startAlba()
    {
        if (!albaimage[currentAlba + 1].gameObject.activeSelf)
        {
            // Copies the keys once so GetKey can blank out picked entries without touching
            // changeValue.
            keyList = new List<string>(changeValue.Keys);
            albaimage[0].gameObject.SetActive(true);
            albaimage[currentAlba + 1].gameObject.SetActive(true);
            gameObject.GetComponent<Canvas>().enabled = true;
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Called every frame while albaStart is clear, but acts only while the NPC's image is still
    /// active, so it runs once right after an animation ends.
    /// </summary>
    void endAlba()
    {
        if (albaimage[currentAlba + 1].gameObject.activeSelf)
        {
            isStatTxt = false;
            albaimage[0].gameObject.SetActive(false);
            albaimage[currentAlba + 1].gameObject.SetActive(false);
            gameObject.GetComponent<Canvas>().enabled = false;
            for (int i = 0; i < albaText.Length; i++)
            {
                albaText[i].text = string.Empty;
            }
            Invoke(nameof(showAlbaMessage), 1f);
        }
    }

    void showAlbaMessage()
    {
        // Copies the keys again because GetKey blanked entries in keyList during the animation.
        keyList = new List<string>(changeValue.Keys);
        if (keyList.Count <= 0)
        {
            return;
        }
        // Starting from null works because C# string concatenation treats null as empty.
        string message = null;
        for (int i = 0; i < keyList.Count; i++)
        {
            if(keyList[i].Equals("hour"))
            {
                continue;
            }
            // Every entry except the one at index Count - 2 gets a trailing comma; when "hour" is
            // the last key, that entry is the final listed stat.
            if (i != keyList.Count-2)//천은 시간이라 폐기
            
                message += SetText(keyList[i], changeValue[keyList[i]]) + ", ";
            
            else
                message += SetText(keyList[i], changeValue[keyList[i]]);
        }
        string timeText = "소모 시간 : " + changeValue["hour"];
        // albaResult 2 is a success with level up.
        if (albaResult == 0 || albaResult == 2)
        {
            UImanager.Instance.ShowReward("아르바이트 성공", timeText, "보상 : \n" + message);
        }
        else if (albaResult == 1)
        {
            UImanager.Instance.ShowReward("아르바이트 실패", timeText, "보상 : \n" + message);
        }


        // New collections and albaResult -1 clear the outcome for the next job; only this
        // reference is replaced, so the NPC's own dictionary is untouched.
        changeValue = new Dictionary<string, int>();
        keyList = new List<string>();
        albaResult = -1;
        Invoke(nameof(hideShowAlbaMessage), 3f);
    }

    void hideShowAlbaMessage()
    {
        UImanager.Instance.txt_reward.SetActive(false);
    }

    /// <summary>
    /// Turns a changeValue key into its Korean label and appends the value; "Stressfail" and
    /// "Moneyfail" share the labels of "stress" and "Money". Example: ("Money", 100) gives "돈 +
    /// 100", and ("hunger", -10) gives "배고픔  -10" because the minus sign comes from the number. An
    /// unknown key gives an empty label.
    /// </summary>
    string SetText(string key, int value)
    {
        string label = string.Empty;
        if (key.Equals("fatigue"))
        {
            label = "피로도";
        }
        else if (key.Equals("stress"))
        {
            label = "스트레스";
        }
        else if (key.Equals("Stressfail"))
        {
            label = "스트레스";
        }
        else if (key.Equals("hunger"))
        {
            label = "배고픔";
        }
        else if (key.Equals("thirsty"))
        {
            label = "목마름";
        }
        else if (key.Equals("Money"))
        {
            label = "돈";
        }
        else if (key.Equals("Moneyfail"))
        {
            label = "돈";
        }
        else if (key.Equals("str"))
        {
            label = "힘";
        }
        else if (key.Equals("fri"))
        {
            label = "친화력";
        }
        else if (key.Equals("hour"))
        {
            label = "시간";
        }
        if (value >= 0)
            return label + " + " + value;
        else
            return label + "  " + value;
    }
    /// <summary>
    /// Clears the quest flag at that level for every NPC with this job name, so AlbaActive no
    /// longer locks that level; a level past the end of the array only logs an error.
    /// </summary>
    public void AlbaQuestClear(AlbaName id, int level)
    {
        for (int i = 0; i < GameSystem.Instance.albaNpcs.Count; i++)
        {
            if (GameSystem.Instance.albaNpcs[i].albaState.albaName == id)
            {
                if (GameSystem.Instance.albaNpcs[i].albaState.isQuest.Length > level)
                    GameSystem.Instance.albaNpcs[i].albaState.isQuest[level] = false;
                else
                    Debug.LogError("아르바이트 레벨초과");
            }
        }
    }
    /// <summary>
    /// Draws a random key and blanks its entry so it is not drawn again. It redraws while it lands
    /// on a blank, but stops after ten redraws and then returns the blank, which AlbaAnimationDone
    /// reads as "no stats left".
    /// </summary>
    string GetKey()
    {
        int index = UnityEngine.Random.Range(0, keyList.Count);
        string key = string.Empty;
        int tries = 0;
        while (keyList[index] == string.Empty)
        {
            index = UnityEngine.Random.Range(0, keyList.Count);
            tries++;
            if (tries == 10)
            {
                break;
            }
        }
        key = keyList[index];
        keyList[index] = string.Empty;
        return key;
    }
    int GetValue(string key)
    {
        int result = 0;
        if (changeValue.ContainsKey(key))
        {
            result = changeValue[key];
        }
        else
        {
            return 0;
        }
        return result;
    }
    /// <summary>
    /// Runs one frame of the result animation and returns true, resetting the timer, once more than
    /// 3 seconds have built up. Each frame it picks one random slot and fills it only if that slot
    /// is still inactive.
    /// </summary>
    private bool AlbaAnimationDone()
    {
        if (animTime > 3f)
        {
            animTime = 0f;
            return true;
        }
        if (UImanager.Instance.DialogueCanvas.enabled)
        {
            UImanager.Instance.DialogueCanvas.enabled = false;
        }
        if (changeValue.Count > 0)
        {
            int idx = UnityEngine.Random.Range(0,albaText.Length);
            if (albaText[idx].gameObject.activeSelf == false)
            {
                albaText[idx].gameObject.SetActive(true);
                // 0 shows a stat change and 1 shows an NPC line; each is equally likely until
                // isStatTxt forces 1.
                int textKind = UnityEngine.Random.Range(0, 2);
                if (isStatTxt)
                {
                    textKind = 1;
                }
                if (textKind == 0)
                {
                    string key = GetKey();
                    // An empty key means no unused stat is left, so from here on only NPC lines
                    // are shown.
                    if (key == string.Empty)
                    {
                        isStatTxt = true;
                    }
                    else
                    {
                        int value = GetValue(key);
                        if (value != 0)
                        {
                            albaText[idx].text = SetText(key, value);
                            albaText[idx].color = Color.yellow;
                        }
                    }
                }
                else if (textKind == 1)
                {
                    // Albatext holds the current level's text, split on '/' by AlbaNPC.AlbaStart.
                    albaText[idx].text = GameSystem.Instance.albaNpcs[currentAlba].Albatext[UnityEngine.Random.Range
                    (0, GameSystem.Instance.albaNpcs[currentAlba].Albatext.Length)].Trim();
                    albaText[idx].color = Color.white;
                }
            }
        }

        animTime += Time.deltaTime;

        return false;
    }

    public bool GetAlbaActive(AlbaName albaname)
    {
        for (int i = 0; i < GameSystem.Instance.albaNpcs.Count; i++)
        {
            if (GameSystem.Instance.albaNpcs[i].albaState.albaName == albaname)
            {
                if (GameSystem.Instance.albaNpcs[i].albaState.isActive)
                {
                    return true;
                }
                else
                {
                    break;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// While albaStart is set, it shows the panel and animates until done, then turns the dialogue
    /// canvas back on and clears the isAlba flag that AlbaNPC.AlbaStart set. Otherwise it lets
    /// endAlba close the panel.
    /// </summary>
    void Update()
    {
        if (albaStart)
        {
            startAlba();

            if (AlbaAnimationDone())
            {
                UImanager.Instance.DialogueCanvas.enabled = true;
                GameSystem.Instance.isAlba = false;
                albaStart = false;
            }
           
        }
        else
        {
            endAlba();
        }

    }

    /// <summary>
    /// Not only a query: AlbaNPC.isLeveUP raises the current NPC's level when its count threshold
    /// is passed.
    /// </summary>
    public bool AlbaLevelUP()
    {
        return GameSystem.Instance.albaNpcs[currentAlba].isLeveUP();
    }

    // NPC와 대화 시작시 사용하는 함수
    public int DialogueAlba(int albaNum)
    {
        // Kept for all later calls. The returned code is 0 accepted, 1 refused, 2 daily limit
        // reached, or 5 not available now.
        currentAlba = albaNum;
        return GameSystem.Instance.albaNpcs[albaNum].AlbaStart();
    }
    /// <summary>
    /// The order matters: AlbaEnd rebuilds the NPC's changeValue before it is taken here, and
    /// albaStart makes the next Update start the animation.
    /// </summary>
    public void DialogueAlbaEnd()
    {
        // 아르바이트 종료시 액션
        albaStart = true;
        changeValue = new Dictionary<string, int>();
        
        int end = GameSystem.Instance.albaNpcs[currentAlba].AlbaEnd();
        changeValue = GameSystem.Instance.albaNpcs[currentAlba].changeValue;
        UImanager.Instance.SetActiveMapTitle(false, string.Empty);
        AlbaDialogueAlbaEnd(end);
    }
    public void AlbaDialogueaccept(int dNum)
    {
        GameSystem.Instance.albaNpcs[currentAlba].AcceptAlbaDialogueGraph(dNum);
    }
    public void AlbaDialogueAlbaEnd(int dNum)
    {
        albaResult = dNum;
        // Runs after AlbaEnd, so after a level up the end dialogue comes from the new level's set.
        GameSystem.Instance.albaNpcs[currentAlba].EndAlbaDialogueGraph(dNum);
    }
    public void AllCheck()
    {
        for (int i = 0; i < GameSystem.Instance.albaNpcs.Count; i++)
        {
            GameSystem.Instance.albaNpcs[i].AlbaActive(); // 알바마다 지금 가능한건지 체크
        }
    }
}
