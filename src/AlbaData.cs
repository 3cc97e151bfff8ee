/*
 * Holds the job data. AlbaClass is the per-job table loaded from CSV, with one array slot per
 * level, and AlbaState is one NPC's changing progress in that job. In the [,] tables the second
 * index is 0 for success and 1 for failure, or start and end time in timeTerms. AlbaLevelUP reads
 * both to move a state up a level.
 */
using System;

[Serializable]
public class AlbaState
{
    public AlbaName albaName; // 알바 이름
    public bool isActive; // 알바 가능 여부
    public int currentLevel;// 알바 레벨
    public int levelCount; // 알바 수행 횟수
    public bool todayComplete; // 오늘 알바 완료
    public int todayCount; // 오늘 할 수 있는 알바수
    public bool[] isQuest; // 알바 퀘스트 여부
    public AlbaState()
    {
        isActive = false;
        currentLevel = 0;
        levelCount = 0;
        todayComplete = false;
        todayCount = 0;
    }

}

[Serializable]
public class AlbaClass
{
    public AlbaName albaName;

    public int maxLevel;
    public int npcID;
    /// <summary>
    /// Per-level counts that levelCount must exceed to reach each level.
    /// </summary>
    public int[] albalCount;

    public float[] chance;
    public float[] acceptChance;
    public int[] consumeTime; // 시간 소모
    public int[] consumeHungry; // 배고픔 소모
    public int[] consumeThirsty;    // 목마름 소모
    public int[] getPower; // 힘 아이템량 증가
    public int[] consumeFatigue; // 피로도 소모량
    public int[] getFatigue; // 친화력 아이템량 증가
    public int[,] npcFatigue; // 각 npc 호감도 증가량
    public int[] todayMaxCount;
    public int[,] getMoney; // 0 : 성공시, 1 : 실패시
    public int[,] consumeStress; // 스트레스 소모량
    public int[,] timeTerms; // 시간조건
    public int[] albaWeek; // 요일조건
    public string[] text;
    public bool[] isQuest; // 퀘스트 여부

    public AlbaClass()
    {

    }
    /// <summary>
    /// Sizes every per-level array to max; albaWeek keeps the passed array itself, not a copy.
    /// </summary>
    public AlbaClass(AlbaName n, int max, int[] value_albaWeek)
    {
        albaName = n;

        maxLevel = max;

        acceptChance = new float[maxLevel];
        consumeTime = new int[maxLevel];
        getFatigue = new int[maxLevel];
        consumeHungry = new int[maxLevel];
        consumeThirsty = new int[maxLevel];
        getPower = new int[maxLevel];
        consumeFatigue = new int[maxLevel];
        npcFatigue = new int[maxLevel, 2];
        albalCount = new int[maxLevel];
        chance = new float[maxLevel];
        todayMaxCount = new int[maxLevel];
        getMoney = new int[maxLevel, 2];
        consumeStress = new int[maxLevel, 2];
        timeTerms = new int[maxLevel, 2];
        isQuest = new bool[maxLevel];
        text = new string[maxLevel];
        albaWeek = value_albaWeek;

    }

    /// <summary>
    /// Example: with albalCount {0, 5, 10}, level 0 and levelCount 6, 6 &gt; 5 raises the level to
    /// 1 and returns true. Because albalCount has maxLevel entries, this method never raises the
    /// level past maxLevel - 1, so a job with maxLevel 1 never levels up.
    /// </summary>
    public bool AlbaLevelUP(ref AlbaState aState)
    {
        bool result = false;

        if (aState.currentLevel == maxLevel)
        {
            return result;
        }
        if (aState.currentLevel + 1 < albalCount.Length)
        {
            if (aState.levelCount > albalCount[aState.currentLevel + 1])
            {
                aState.currentLevel += 1;
                result = true;
            }
        }

        if (aState.currentLevel > maxLevel)
        {
            aState.currentLevel = maxLevel;
            return false;
        }
        return result;

    }

}
