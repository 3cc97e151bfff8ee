/*
 * Loads the job table from the CSV resource "CSV/AlbaData" in Awake and builds one AlbaClass for
 * each AlbaName value 0 to 6, kept in albaData in that order. Each row whose AlbaName column
 * equals the enum name fills that job's next level slot, so a job's rows must come in level order
 * and be no more than its max level. Weekday lists and max levels come from the arrays here, not
 * from the file.
 */
using System.Collections.Generic;
using UnityEngine;

public class AlbaDataBase : MonoBehaviour
{
    /// <summary>
    /// Must match the lengths of value_albaWeek and albaMaxLevel, which share this loop counter as
    /// index.
    /// </summary>
    private static int ALBACOUNT = 7;
    static AlbaDataBase _instance = null;
    public static AlbaDataBase Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(AlbaDataBase)) as AlbaDataBase;

                if (_instance == null)
                    Debug.LogError("not");
            }

            return _instance;
        }
    }

    /// <summary>
    /// Raw rows, each a dictionary from column name to value, as returned by CSVparsing.Read.
    /// </summary>
    List<Dictionary<string, object>> albaDatabase = new List<Dictionary<string, object>>();
    public List<AlbaClass> albaData = new List<AlbaClass>();

    // AlbaName 별 요일 지정
    int[][] value_albaWeek = new int[][]
    {
        new int[]{1,2,3,4,5,6,7},
        new int[]{1,2,3,4,5,6,7},
        new int[]{1,2,3,4,5,6,7},
        new int[]{1,2,3,4,5,6,7},
        new int[]{1,2,3,4,5,6,7},
        new int[]{1,2,3,4,5,6,7},
        new int[]{1,2,3,4,5,6,7},
    };
    // AlbaName 별 최대 레벨
    int[] albaMaxLevel = new int[]
    {
        1,3,3,3,3,1,1
    };

    /// <summary>
    /// Unity runs Awake before Start for objects in the loaded scene, so the table is built before
    /// AlbaNPC.Start reads it through GetAlbaData.
    /// </summary>
    void Awake()
    {
        albaDatabase = CSVparsing.Read("CSV/AlbaData");
        setAlbaData();
    }

    private void setAlbaData()
    {
        for (int i = 0; i < ALBACOUNT; i++)
        {
            AlbaClass data = new AlbaClass((AlbaName)i, albaMaxLevel[i], value_albaWeek[i]);
            string albaName = ((AlbaName)i).ToString(); // 알바 이름
            int index = 0; // 레벨별 인덱스
            for (int j = 0; j < albaDatabase.Count; j++)
            {
                if (albaName.Equals(albaDatabase[j]["AlbaName"].ToString()))
                {
                    // A bad or empty cell leaves 0 instead of throwing. StartNPC is overwritten by
                    // every matching row, so the last row's value is kept.
                    int.TryParse(albaDatabase[j]["StartNPC"].ToString(), out data.npcID);
                    int.TryParse(albaDatabase[j]["TodayMaxCount"].ToString(), out data.todayMaxCount[index]);
                    float.TryParse(albaDatabase[j]["Chance"].ToString(), out data.chance[index]);
                    float.TryParse(albaDatabase[j]["acceptChance"].ToString(), out data.acceptChance[index]);
                    int.TryParse(albaDatabase[j]["Hour"].ToString(), out data.consumeTime[index]);
                    int.TryParse(albaDatabase[j]["FRI"].ToString(), out data.getFatigue[index]);
                    int.TryParse(albaDatabase[j]["Hungry"].ToString(), out data.consumeHungry[index]);
                    int.TryParse(albaDatabase[j]["Thirsty"].ToString(), out data.consumeThirsty[index]);
                    int.TryParse(albaDatabase[j]["Power"].ToString(), out data.getPower[index]);
                    int.TryParse(albaDatabase[j]["Fatigue"].ToString(), out data.consumeFatigue[index]);
                    int.TryParse(albaDatabase[j]["NpcFatigue"].ToString(), out data.npcFatigue[index, 0]);
                    data.npcFatigue[index, 1] = 0; // 실패시 npc 호감도 없이
                    int.TryParse(albaDatabase[j]["Albacount"].ToString(), out data.albalCount[index]);
                    int.TryParse(albaDatabase[j]["Money"].ToString(), out data.getMoney[index, 0]);
                    int.TryParse(albaDatabase[j]["Moneyfail"].ToString(), out data.getMoney[index, 1]);
                    int.TryParse(albaDatabase[j]["Stress"].ToString(), out data.consumeStress[index, 0]);
                    int.TryParse(albaDatabase[j]["Stressfail"].ToString(), out data.consumeStress[index, 1]);
                    int.TryParse(albaDatabase[j]["StartTime"].ToString(), out data.timeTerms[index,0]);
                    // Multiplied by 60, the same factor AlbaEnd applies to the Hour value before
                    // DayReckoning, so timeTerms uses the unit AlbaActive compares with
                    // gameData.Time. Example: StartTime 9 becomes 540.
                    data.timeTerms[index, 0] *= 60;
                    int.TryParse(albaDatabase[j]["EndTime"].ToString(), out data.timeTerms[index,1]);
                    data.timeTerms[index, 1] *= 60;

                    bool.TryParse(albaDatabase[j]["Quest"].ToString().Trim(), out data.isQuest[index]);
                    // AlbaNPC.AlbaStart later splits this on '/' into the lines shown during the
                    // job animation.
                    data.text[index] = albaDatabase[j]["Text"].ToString().Trim();
                    
                    index++;
                }
            }
            albaData.Add(data);
        }
    }
}
