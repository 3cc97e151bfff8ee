/*
 * One job-giving NPC and its job logic. Start fetches the job's AlbaClass, seeds quest flags when
 * there is no saved "AlbaNpcs" data, and works out availability. Alba.DialogueAlba calls
 * AlbaStart, which resets daily counters, enforces the daily limit and rolls acceptance; the code
 * it returns picks a dialogue in AcceptAlbaDialogueGraph. Alba.DialogueAlbaEnd then calls AlbaEnd,
 * which rolls success, applies money, stats, likeability and elapsed time, records them in
 * changeValue and may level the job up. albaState carries the progress between these calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TAO.Dialogue
{
    [Serializable]
    public class AlbaDialogue
    {
        public DialogueGraph[] dialogues;
    }

    [Serializable]
    public class AlbaNPC : MonoBehaviour
    {
        /// <summary>
        /// Lines that Alba shows during the job animation, replaced on each AlbaStart.
        /// </summary>
        public string[] Albatext;
        /// <summary>
        /// Filled from AlbaDataBase in Start, or later in AlbaActive if still null.
        /// </summary>
        [HideInInspector]
        public AlbaClass albaData; // 알바 데이터
        public AlbaDialogue[] acceptDialogue; // 수락시 대화 화살표는 맨 뒤에 넣어주세요
        public AlbaDialogue[] endDialogue; // 종료시 대화 화살표는 맨 뒤에 넣어주세요
        public DialogueGraph notActive; // 가능시간이 안될시
        public AlbaState albaState = new AlbaState();
        public Dictionary<string, int> changeValue = new Dictionary<string, int>(); // 수락, 종료시에 얼만큼 변경되었는지
        /// <summary>
        /// Game day of the last daily reset; AlbaStart compares it with GameSystem's Day, and it
        /// starts at 0.
        /// </summary>
        private int AlbaDay;
        /// <summary>
        /// Set by a refused accept roll; every further AlbaStart that day then returns 1.
        /// </summary>
        public bool isTodaynot = false;
        private void Start()
        {
            albaData = GetAlbaData();
            if (!DataManager.Instance.isData("AlbaNpcs"))
            {
                // Assigns the table's own array, not a copy, so clearing a quest flag through
                // albaState also changes albaData.isQuest.
                albaState.isQuest = albaData.isQuest;
            }
            AlbaActive(); // 알바 가능여부 체크
        }
        /// <summary>
        /// 알바 실패 성공시 성공0, 실패1 랜덤 하게 반환
        /// </summary>
        public int EndChance()
        {
            // 현재 알바 레벨의 성공, 실패 값을 가져옴
            float[] chanceArry = new float[2] {
                                                albaData.chance[albaState.currentLevel],
                                                1.0f - albaData.chance[albaState.currentLevel] };
            if (albaState.albaName == AlbaName.ChurchAlba)
            {
                return 0; // 교회알바 예외처리, 100%성공하는 이유
            }
            // Only a base chance below 1 gets the stat bonus, which is PlusEndChance / 10.
            // Example: AcademyAlba with base 0.6 and STR 3 gets 0.3 / 10 = 0.03, so success is
            // 0.63 and failure 0.37.
            if (chanceArry[0] != 1.0f)
            {
                chanceArry[0] += (PlusEndChance() / 10.0f);
                chanceArry[1] = 1.0f - chanceArry[0];
            }
            // Clamps both entries to 0–1 whether or not a bonus was added.
            if (chanceArry[0] >= 1.0f)
            {
                chanceArry[0] = 1.0f;
                chanceArry[1] = 0.0f;
            }
            else if (chanceArry[0] <= 0.0f)
            {
                chanceArry[0] = 0.0f;
                chanceArry[1] = 1.0f;
            }
            // Index 0 is success and 1 is failure; AlbaEnd uses it as the column of the [,]
            // tables.
            return (int)GameSystem.Instance.Choose(chanceArry);
        }

        /// <summary>
        /// Each listed stat adds 0.1 per point, and HopeAlba adds both LUK and FRI.
        /// </summary>
        private float PlusEndChance()
        {
            float addChance = 0;
            // ChurchAlba and any other job add nothing.
            switch (albaState.albaName)
            {
                case AlbaName.MoneybegAlba:
                    addChance += (DataManager.Instance.pData.LUK) * 0.1f;
                    break;
                case AlbaName.AcademyAlba:
                    addChance += (DataManager.Instance.pData.STR) * 0.1f;
                    break;
                case AlbaName.HopeAlba:
                    addChance += (DataManager.Instance.pData.LUK) * 0.1f;
                    addChance += (DataManager.Instance.pData.FRI) * 0.1f;
                    break;
                case AlbaName.GambleAlba:
                    addChance += (DataManager.Instance.pData.STR) * 0.1f;
                    break;
                case AlbaName.GroceryAlba:
                    addChance += (DataManager.Instance.pData.STR) * 0.1f;
                    break;
                case AlbaName.ChurchAlba:
                    break;
            }
            return addChance;
        }

        /// <summary>
        /// 알바 수락 가능 여부
        /// </summary>
        public int AcceptChance()
        {
            // 현재 알바 레벨의 수락, 거절 값을 가져옴
            float[] chanceArry = new float[2] {
                                                albaData.acceptChance[albaState.currentLevel],
                                                1.0f - albaData.acceptChance[albaState.currentLevel] };
            // 테이블 초반에 -1이 있어 수락 확률 100%
            if (albaState.levelCount == 0)
            {
                return 0;
            }
            if (albaState.albaName == AlbaName.ChurchAlba)
            {
                return 0; // 교회알바 예외처리, 100%수락하는 이유
            }
            // Unless the base is exactly 1, adds 1% per LUK point and then clamps to 0–1. Example:
            // base 0.5 with LUK 10 gives 0.6 accept and 0.4 refuse.
            if (chanceArry[0] != 1.0f)
            {
                chanceArry[0] += (DataManager.Instance.pData.LUK) * 0.01f;
                chanceArry[1] = 1.0f - chanceArry[0];

                if (chanceArry[0] >= 1.0f)
                {
                    chanceArry[0] = 1.0f;
                    chanceArry[1] = 0.0f;
                }
                else if (chanceArry[0] <= 0.0f)
                {
                    chanceArry[0] = 0.0f;
                    chanceArry[1] = 1.0f;
                }
            }
            // 0 means accepted; AlbaStart treats any other index as a refusal.
            return (int)GameSystem.Instance.Choose(chanceArry);
        }

        /// <summary>
        /// 알바 수행 돌입시
        /// </summary>
        public int AlbaStart()
        {
            // Codes: 0 accepted, 1 refused now or earlier today, 2 daily limit reached, 5 not
            // available at this day or time.
            int result = 0;
            if (albaState.isActive)
            {
                Albatext = albaData.text[albaState.currentLevel].Split('/');
                if (AlbaDay != GameSystem.Instance.gameData.Day) // 아르바이트가 할 수 있는 일이되었을 때 
                {
                    albaState.todayCount = 0;
                    albaState.todayComplete = false;
                    AlbaDay = GameSystem.Instance.gameData.Day;
                    isTodaynot = false;
                    Debug.Log("AlbaInit");
                }
                if (isTodaynot == true)
                {
                    Debug.Log("오늘 거절당함");
                    return 1;
                }
                // The attempt is counted before the accept roll, so a refusal still uses one.
                // Example: with todayMaxCount 2, the second start sets todayComplete but still
                // goes on to the roll, and the third returns 2.
                if (!albaState.todayComplete)
                {
                    albaState.todayCount += 1;
                    if (albaState.todayCount >= albaData.todayMaxCount[albaState.currentLevel])
                    {
                        albaState.todayComplete = true;
                    }
                }
                else
                {
                    return 2;
                }

                switch (AcceptChance())
                {
                    case 0:
                        // Alba.Update clears this flag when the result animation ends.
                        GameSystem.Instance.isAlba = true;
                        result = 0;
                        // 알바 수행
                        break;
                    case 1:
                        result = 1;
                        // 오늘은 거절 당함
                        break;
                    default:
                        result = 1;
                        //거절
                        break;
                }
            }
            else
            {
                result = 5;
            }
            // A refusal locks the job for the rest of the game day; codes 2 and 5 do not.
            if (result == 1)
            {
                isTodaynot = true;
            }
            return result;
        }
        /// <summary>
        /// 알바 끝났을 시
        /// </summary>
        public int AlbaEnd()
        {
            // Draws the result first; that column of each [,] table then picks the success or failure
            // value.
            int result = EndChance();
            // Rebuilt on each run; the keys match the labels in Alba.SetText, and "hour" holds the
            // job's time cost. Money and stress take the column chosen by result, while the other
            // stats are the same on success and failure.
            changeValue = new Dictionary<string, int>();
            DataManager.Instance.MoneyAdd(albaData.getMoney[albaState.currentLevel, result]);
            changeValue.Add("Money", albaData.getMoney[albaState.currentLevel, result]);
            DataManager.Instance.pData.stats["hunger"].ValueChange(albaData.consumeHungry[albaState.currentLevel]);
            changeValue.Add("hunger", albaData.consumeHungry[albaState.currentLevel]);
            DataManager.Instance.pData.stats["thirsty"].ValueChange(albaData.consumeThirsty[albaState.currentLevel]);
            changeValue.Add("thirsty", albaData.consumeThirsty[albaState.currentLevel]);
            DataManager.Instance.pData.stats["stress"].ValueChange(albaData.consumeStress[albaState.currentLevel, result]);
            changeValue.Add("stress",albaData.consumeStress[albaState.currentLevel, result]);
            DataManager.Instance.pData.stats["fatigue"].ValueChange(albaData.consumeFatigue[albaState.currentLevel]);
            changeValue.Add("fatigue", albaData.consumeFatigue[albaState.currentLevel]);
            DataManager.Instance.pData.UsedStatItem("str", albaData.getPower[albaState.currentLevel]);
            changeValue.Add("str",albaData.getPower[albaState.currentLevel]);
            DataManager.Instance.pData.UsedStatItem("fri", albaData.getFatigue[albaState.currentLevel]);
            changeValue.Add("fri",albaData.getFatigue[albaState.currentLevel]);
            changeValue.Add("hour",albaData.consumeTime[albaState.currentLevel]);
            // 성공시 0, 실패시 1, 호감도 증가
            if (result == 0)
            {
                // Likeability is added only on success; column 1 of npcFatigue is not read here.
                NPcManager.Instance.ADDlike(albaData.npcID, albaData.npcFatigue[albaState.currentLevel, 0]);
            }
            // Game time moves forward by the Hour value times 60, and then map objects and the
            // day-night cycle are refreshed for the new time.
            GameSystem.Instance.DayReckoning(albaData.consumeTime[albaState.currentLevel] * 60);
            MapManager.Instance.CheckActivatedObjects();
            GameSystem.Instance.dayNight.Reset();
            DataManager.Instance.totalAlbaCount += 1;
            // Counted before the level-up check so this run can reach the threshold. Example: with
            // albalCount[1] 5 and levelCount 5 before the run, it becomes 6, 6 > 5, the level
            // rises and 2 is returned.
            albaState.levelCount += 1;
            // 레벨 업 가능여부
            if (result == 0) // 성공시 레벨업
            {
                if (isLeveUP())
                {
                    result = 2;
                }
            }
            return result;
        }

        /// <summary>
        /// Hands off to AlbaClass.AlbaLevelUP, which raises albaState.currentLevel when the count
        /// threshold is passed, so each call can change state.
        /// </summary>
        public bool isLeveUP()
        {
            return albaData.AlbaLevelUP(ref albaState);
        }

        /// <summary>
        /// The job is available only when the current level has no open quest, the weekday is in
        /// albaWeek, and gameData.Time falls inside the level's window, both ends included.
        /// </summary>
        public void AlbaActive() // 이벤트 가능 시간 확인 체크
        {
            bool daychk = false;
            if (albaData == null)
            {
                albaData = GetAlbaData();
            }
            if (albaState.isQuest[albaState.currentLevel]) // 퀘스트라면
            {
                albaState.isActive = false;
                return;
            }
            for (int i = 0; i < albaData.albaWeek.Length; i++)
            {
                // weekDay plus one is matched against albaWeek, whose lists hold 1 to 7. The loop
                // stops at the first matching day whether or not the time fits. Example: a window
                // of 540 to 1080 with Time 600 makes the job available.
                if ((int)GameSystem.Instance.gameData.weekDay + 1 == albaData.albaWeek[i])
                {
                    if (GameSystem.Instance.gameData.Time >= albaData.timeTerms[albaState.currentLevel, 0] &&
                        GameSystem.Instance.gameData.Time <= albaData.timeTerms[albaState.currentLevel, 1])
                    {
                        daychk = true;
                    }
                    break;
                }
            }
            albaState.isActive = daychk;
        }

        public void AcceptAlbaDialogueGraph(int n) // 수락에 대한 대화 
        {
            // 5 is AlbaStart's not-available code; any other code indexes the current level's
            // accept dialogues.
            if (n == 5) // 시간대가 아닌경우
            {
                IngameDialogue.Instance.ShowDialogue(notActive);
                return;
            }
            IngameDialogue.Instance.ShowDialogue(acceptDialogue[albaState.currentLevel].dialogues[n]);
        }
        /// <summary>
        /// 종료에 대한 대화
        /// </summary>
        public void EndAlbaDialogueGraph(int n) // 종료에 대한 대화 
        {
            // n is AlbaEnd's code 0, 1 or 2; AlbaEnd has already applied any level up, so the
            // dialogue comes from the new level's set.
            IngameDialogue.Instance.ShowDialogue(endDialogue[albaState.currentLevel].dialogues[n]);
        }
        /// <summary>
        ///  데이터 veri에서 알바 가져옴
        /// </summary>
        public AlbaClass GetAlbaData()
        {
            // Searches AlbaDataBase's list by job name; logs an error and returns null when the
            // job is missing.
            AlbaClass data = null;
            for (int i = 0; i < AlbaDataBase.Instance.albaData.Count; i++)
            {
                if (albaState.albaName.Equals(AlbaDataBase.Instance.albaData[i].albaName))
                {
                    data = AlbaDataBase.Instance.albaData[i];
                    break;
                }
            }
            if (data == null)
            {
                Debug.LogError("찾는 알바가 데이터에 없음");
                return null;
            }
            return data;
        }
    }
}
