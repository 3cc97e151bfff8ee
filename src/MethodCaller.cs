/*
 * Public methods that dialogue events call to act on the game's singletons: player, Alba, shops,
 * NPCs, sleep, quests, money and stats. Most of them read or write shared state on DataManager and
 * then drive UI or dialogue through UImanager, IngameDialogue, NPcManager and TimelineManager.
 * Quest progress is kept in DataManager flags such as q010Clear and q010_2Clear, and several
 * methods branch on these flags to decide which dialogue to show. ClearQuest and CallQuest are
 * string-keyed entry points that route to private handlers.
 */
using UnityEngine;
using TAO.Dialogue;
using CodeStage.AntiCheat.ObscuredTypes;

using static ItemDataBase;
using static TimelineManager;

//플레이어, 알바, 가게, 퀘스트 등 메소드 
public class MethodCaller: MonoBehaviour
{
    public void ObjectStateChange()
    {
        // Acts on whatever object IngameDialogue currently holds in collObj, which must carry an
        // ObjectState component.
        IngameDialogue.Instance.collObj.GetComponent<ObjectState>().ChangeState();
    }

    #region PLAYER
    //트리거 플레이어 방향전환
    public void PlayerFlip(bool isLeft)
    {
        PlayerManager.Instance.FlipPlayer(isLeft);
    }
    #endregion

    #region ALBAS
    //=================== 알바 관련 시작 모아둠
    public void AlbaStart(int alba)
    {
        // The gate applies only while the Alba is not yet active. HopeAlba and GroceryAlba stay
        // blocked until q010 or q011 is cleared: the first dialogue shows while the _2 flag is
        // unset, the _3 dialogue shows once it is set, and the method returns without starting the
        // Alba.
        if (!Alba.Instance.GetAlbaActive((AlbaName)alba))
        {
            if ((AlbaName)alba == AlbaName.HopeAlba && DataManager.Instance.q010Clear == false)
            {
                if (DataManager.Instance.q010_2Clear == false)
                {
                    IngameDialogue.Instance.ShowDialogue(NPcManager.Instance.dialogList.Q010);
                }
                else
                {
                    IngameDialogue.Instance.ShowDialogue(NPcManager.Instance.dialogList.Q010_3);
                }
                return;
            }
            if ((AlbaName)alba == AlbaName.GroceryAlba && DataManager.Instance.q011Clear == false)
            {
                if (DataManager.Instance.q011_2Clear == false)
                {
                    IngameDialogue.Instance.ShowDialogue(NPcManager.Instance.dialogList.Q011);
                }
                else
                {
                    IngameDialogue.Instance.ShowDialogue(NPcManager.Instance.dialogList.Q011_3);
                }
                return;
            }
        }


        // Any other case reaches this point: the value from DialogueAlba is passed to
        // AlbaDialogueaccept, and the map title is hidden.
        int alba_dialogue = Alba.Instance.DialogueAlba(alba);
        Alba.Instance.AlbaDialogueaccept(alba_dialogue);
        UImanager.Instance.SetActiveMapTitle(false, string.Empty);

    }
    public void AlbaEnd()
    {
        Alba.Instance.DialogueAlbaEnd();
    }
    //알바 레벨업 판단 메소드
    public void IsAlbaLeveup()
    {
        // Dialogue 3 is accepted only when AlbaLevelUP reports true; otherwise nothing happens.
        if (Alba.Instance.AlbaLevelUP() == true)
        {
            Alba.Instance.AlbaDialogueaccept(3);
        }
        else
        {
            return;
        }
    }
    #endregion

    #region SHOP
    public void ShowShop(int _shopIndex)
    {
        // The inventory opens before the shop, and the index is cast directly to eSHOP.
        UImanager.Instance.inventory.ShowInventory();
        UImanager.Instance.shop.ShowShop((eSHOP)_shopIndex);
    }
    #endregion

    #region NPC
    //NPC 호감도 대화 선택지
    public void NPClikeDialogue()
    {
        NPcManager.Instance.LikeDialouge();
    }
    //NPC 이벤트 대화
    public void NpcEventDialogue()
    {
        NPcManager.Instance.EventDialougeStart();
    }

    #endregion

    #region ENDING
    public void ShowEnding()
    {
        UImanager.Instance.Showending();
    }
    #endregion
    
    #region ETC
    public void AlbaYesExit(int albaIndex)
    {
        //시간 초기화
        GameSystem.Instance.dayNight.Reset();

        // Indices 0 and 4 stay on the current map, and 1, 2, 3 and 5 return to map 0; any other
        // value leaves the map unchanged.
        switch (albaIndex)
        {
            case 0: //전당포
            case 4: //은행지점장
                break;
            case 1: //포션
            case 2: //희망르식당
            case 3: //조합길드
            case 5: //보육원
                //기본 맵으로 돌아감
                MapManager.Instance.ChangeMap(0);
                break;
        }

        // CheckQ002 runs for every index except 5.
        if (albaIndex != 5) TimelineManager.Instance.CheckQ002();
        
        //타이틀 비활성화
        UImanager.Instance.SetActiveMapTitle(false, string.Empty);

        // For index 0, while q014 is not cleared, the Q014 dialogue appears only when the
        // MoneybegAlba count is above 2, for example 3.
        if (albaIndex == 0 && DataManager.Instance.q014Clear == false)
        {
            if (GameSystem.Instance.GetAlbaCount(AlbaName.MoneybegAlba) > 2)
            {
                //예외사항 처리
                IngameDialogue.Instance.ShowDialogue(NPcManager.Instance.dialogList.Q014);
            }
            return;
        }

    }
    //밖으로 나가기 & 맵이 Zoom한 상태일때, 맵 원상복귀
    public void ShowExit()
    {
        MapManager.Instance.ExitContentMap();
    }

    //침대에 누워있는거 일어나기 눌렀을때
    public void ShowObjectsExit()
    {
        IngameDialogue.Instance.ShowObjectExitDialog();

        //타이틀 비활성화
        UImanager.Instance.SetActiveMapTitle(false, string.Empty);
    }

    public void ShowMapName(string _str)
    {
        //타이틀 활성화
        UImanager.Instance.SetActiveMapTitle(true, _str);
    }
    //이벤트 NPC 대화완료후 이벤트 진행
    public void NpcEventisEnding()
    {
        NPcManager.Instance.EndingStart();
    }
    #region 자빠
    /// <summary>
    /// The sleep methods below forward directly to GameSystem.
    /// </summary>
    public void StartSleep()
    {
        GameSystem.Instance.StartSleep();
    }
    public void StopSleep()
    {
        GameSystem.Instance.StopSleep();
    }
    public void EndSleep()
    {
        GameSystem.Instance.EndSleep();
    }
    #endregion

    #region 기절
    public void SetDead(int state)
    {
        // The int is cast straight to DeadState, so it has to match one of that enum's values.
        PlayerManager.Instance.Dead = (DeadState)state;
    }
    #endregion
    #endregion


    #region QUEST
    public void ShowQuestLog(int _num)
    {
        UImanager.Instance.ShowQuest();
    }

    public void ShowRewardAds(int _num)
    {
        AdsManager.Instance.ShowRewardAds(_num);
    }
    #endregion


    #region TUTORIAL
    public void ShowTutoInteraction()
    {
        UImanager.Instance.ShowTuto();
    }
    #endregion

    #region Map
    //플레이어 방 맵에서 문 열어진 상태로 만들기
    public void SetMap01()
    {
        // Assumes mapList[1] carries a MapSetting01 component.
        MapManager.Instance.mapList[1].GetComponent<MapSetting01>().SetOpenedDoor();
    }
    #endregion
    #region Check
    public bool CheckHunger(int _hunger)
    {
        // The comparison is inclusive: a hunger value of 30 with _hunger 30 returns true.
        if (DataManager.Instance.pData.stats["hunger"].value >= _hunger)
        {
            return true;
        }
        else
            return false;
    }
    #endregion setmethod
    #region StatSet
    public void ChangeMoney(int _money)
    {
        // Positive amounts are added. Zero or negative amounts go to MoneySubtract with the sign
        // flipped, so -100 subtracts 100. The signed amount is then shown in the UI.
        if (_money > 0)
        {
            DataManager.Instance.MoneyAdd(_money);
        }
        else
        {
            DataManager.Instance.MoneySubtract(-_money);
        }
        UImanager.Instance.ShowMoneyChange(_money);
    }
    public bool HaveMoney(int _money)
    {
        // Having exactly _money counts as enough.
        if (DataManager.Instance.money >= _money) return true;
        else return false;
    }
    public void Hungry(int hunger)
    {
        // Quest message 2 shows before hunger is set.
        TimelineManager.Instance.ShowQuestClearMsg(2);
        DataManager.Instance.pData.stats["hunger"].SetValue(hunger);
    }
    public void VeryHungryMessage()
    {
        TimelineManager.Instance.ShowQuestClearMsg(11);
    }
    public void Friend(int amount)
    {
        // The amount is applied through UsedStatItem under the stat key "fri".
        DataManager.Instance.pData.UsedStatItem("fri", amount);
    }
    public void ShowQuestClearMsg(int _index)
    {
        TimelineManager.Instance.ShowQuestClearMsg(_index);
    }
    #endregion
    #region QUESTCLEAR
    public void ClearQuest(string _qeustName)
    {
        // Each key is compared on its own, and unmatched strings do nothing; keys are quest
        // numbers such as "2" or "14_3".
        if (_qeustName == "2")
        {
            ClearQ002();
        }
        if (_qeustName == "14")
        {
            ClearQ014();
        }
        if (_qeustName == "14_2")
        {
            ClearQ014_2();
        }
        if (_qeustName == "14_3")
        {
            ClearQ014_3();
        }
        if (_qeustName == "14_4")
        {
            ClearQ014_4();
        }
        if (_qeustName == "14_5")
        {
            ClearQ014_5();
        }
    }
    public void CallQuest(string _qeustName)
    {
       // Only the key "14" is handled here.
       if (_qeustName == "14")
        {
            CallQ014();
        }
    }
    void ClearQ002()  //앰풀 아이콘 터치
    {
        // Only sets the flag; no message is shown.
        DataManager.Instance.q002FirstMoneyAlba = true;
    }
    public void ClearQ003_1()
    { //항의 -> 결과
        TimelineManager.Instance.ShowQuestClearMsg(0);
        DataManager.Instance.MoneySubtract(500);
        DataManager.Instance.playerHouseLock = false;
        // Charges 500, unlocks the house and sets the next payday seven game days ahead, so day 10
        // gives 17.
        DataManager.Instance.housePayday = GameSystem.Instance.gameData.Day + 7;
    }
    public void ClearQ003_2ANDQ004()  //파산 -> 끝
    {
        TimelineManager.Instance.ShowQuestClearMsg(1);
        DataManager.Instance.playerHouseLock = true;
    }
    public void ClearQ006_11()
    { //감사 (미니게임 관련)
        TimelineManager.Instance.ShowQuestClearMsg(3);
        // Stress is set to an absolute 10, not reduced by 10.
        DataManager.Instance.pData.stats["stress"].SetValue(10f);
        DataManager.Instance.q006Clear = true;
    }
    public void ClearQ006_12()
    { //끝내기
        TimelineManager.Instance.ShowQuestClearMsg(4);
        DataManager.Instance.MoneySubtract(100);
        DataManager.Instance.q006Clear = true;
    }
    public void ClearQ009()
    {  //노숙자 질문1 
        TimelineManager.Instance.ShowQuestClearMsg(5);
        DataManager.Instance.q009Clear = true;
    }
    public void ClearQ010()
    {  //노숙자알바체크1 
        TimelineManager.Instance.ShowQuestClearMsg(6);
        // Setting q010Clear stops AlbaStart from blocking HopeAlba with the Q010 dialogues.
        DataManager.Instance.q010Clear = true;
        Alba.Instance.AlbaQuestClear(AlbaName.HopeAlba, 0);
    }
    public void ClearQ010_2()
    {  //노숙자알바체크2
        // With q010_2Clear set, AlbaStart's blocked HopeAlba dialogue switches from Q010 to
        // Q010_3.
        DataManager.Instance.q010_2Clear = true;
    }
    public void ClearQ011()
    {  //노숙자알바체크1 
        TimelineManager.Instance.ShowQuestClearMsg(7);
        // Setting q011Clear stops AlbaStart from blocking GroceryAlba with the Q011 dialogues.
        DataManager.Instance.q011Clear = true;
        Alba.Instance.AlbaQuestClear(AlbaName.GroceryAlba, 0);
    }
    public void ClearQ011_2()
    {  //노숙자알바체크2
        // With q011_2Clear set, AlbaStart's blocked GroceryAlba dialogue switches from Q011 to
        // Q011_3.
        DataManager.Instance.q011_2Clear = true;
    }
    public void ClearQ012()
    {  //노숙자질문2 
        TimelineManager.Instance.ShowQuestClearMsg(8);
        DataManager.Instance.q012Clear = true;
    }
    public void ClearQ013()
    {  //노숙자알바체크3 
        TimelineManager.Instance.ShowQuestClearMsg(9);
        DataManager.Instance.q013Clear = true;
        // Marks the GambleAlba quest as cleared in Alba.
        Alba.Instance.AlbaQuestClear(AlbaName.GambleAlba, 0);
    }
    void ClearQ014()
    {  //은행돈빌리기 실패루트
        TimelineManager.Instance.ShowQuestClearMsg(10);
        // Once q014Clear is set, AlbaYesExit no longer shows the Q014 dialogue for index 0.
        DataManager.Instance.q014Clear = true;
    }
    void ClearQ014_2()
    { //은행나이프 전 돈 있음
        TimelineManager.Instance.ShowQuestClearMsg(12);
        DataManager.Instance.pData.karma += 5;
        // learnSteelNum selects the next dialogue in CallQ014, so each clear moves that choice one
        // step further.
        DataManager.Instance.learnSteelNum++;
        // Uses MoneyAdd with a negative amount rather than MoneySubtract, and no money change is
        // shown in the UI.
        DataManager.Instance.MoneyAdd(-100);
    }
    void ClearQ014_3()
    { //은행나이프 전 돈 :: X
        TimelineManager.Instance.ShowQuestClearMsg(12);
        DataManager.Instance.pData.karma += 5;
        DataManager.Instance.learnSteelNum++;
        // Unlike ClearQ014_2, this also raises NPC like through ADDlike(3, 10).
        NPcManager.Instance.ADDlike(3, 10);
        DataManager.Instance.MoneyAdd(-100);
    }
    void ClearQ014_4()
    { //은행나이프 후 돈 있음 (유템은 침대맡에 두고옴.)
        TimelineManager.Instance.ShowQuestClearMsg(15);
        // Sets only the theft flag and shows message 15; money is not touched.
        DataManager.Instance.npcTheft = true;
    }
    void ClearQ014_5()
    { //은행나이프 후 돈 없이 만족
        // Goes through ChangeMoney, so the deduction of 100 is also shown in the UI.
        ChangeMoney(-100);
        NPcManager.Instance.ADDlike(3, 10);
    }

    #endregion

    //대사 다시 호출하기
    public void CallQ010_1()
    {
        // The CallQ methods re-show a stored dialogue from NPcManager's dialogList.
        IngameDialogue.Instance.ShowDialogue(NPcManager.Instance.dialogList.Q010_1);
    }
    public void CallQ010_2()
    {
        IngameDialogue.Instance.ShowDialogue(NPcManager.Instance.dialogList.Q010_2);
    }
    public void CallQ011_1()
    {
        IngameDialogue.Instance.ShowDialogue(NPcManager.Instance.dialogList.Q011_1);
    }
    public void CallQ011_2()
    {
        IngameDialogue.Instance.ShowDialogue(NPcManager.Instance.dialogList.Q011_2);
    }
    public void CallQ013_1()
    {
        IngameDialogue.Instance.ShowDialogue(NPcManager.Instance.dialogList.Q013_1);
    }
    public void CallQ013_2()
    {
        IngameDialogue.Instance.ShowDialogue(NPcManager.Instance.dialogList.Q013_2);
    }
    void CallQ014()
    { //은행돈빌리기
        // Below 100 money, Q014_1 is shown. From 100 up, learnSteelNum picks the dialogue: 0 gives
        // Q014_2, 1 gives Q014_3, 2 gives Q014_4, and any other value gives Q014_5.
        if (DataManager.Instance.money < 100)
        {
            IngameDialogue.Instance.ShowDialogue(NPcManager.Instance.dialogList.Q014_1);  //돈이 없다
        }
        if (DataManager.Instance.money >= 100)
        {
            switch (DataManager.Instance.learnSteelNum)
            {
                case 0:
                    IngameDialogue.Instance.ShowDialogue(NPcManager.Instance.dialogList.Q014_2);
                    break;
                case 1:
                    IngameDialogue.Instance.ShowDialogue(NPcManager.Instance.dialogList.Q014_3);
                    break;
                case 2:
                    IngameDialogue.Instance.ShowDialogue(NPcManager.Instance.dialogList.Q014_4);
                    break;
                case 3:
                    IngameDialogue.Instance.ShowDialogue(NPcManager.Instance.dialogList.Q014_5);
                    break;
                default:
                    IngameDialogue.Instance.ShowDialogue(NPcManager.Instance.dialogList.Q014_5);
                    break;
            }
        }
    }
}
