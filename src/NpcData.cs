using UnityEngine;
using TAO.Dialogue;

/// <summary>
/// One NPC, added by NPcManager.NpcInit for each row of CSV/NPCData.
/// </summary>
public class NpcData : MonoBehaviour
{
    public NpcState npcState = new NpcState();

    /// <summary>
    /// The ENDING column: a failed theft of this NPC ends in jail (NPcManager.EndingStart).
    /// </summary>
    public bool isEnding
    {
        get { return npcState.isEnding; }
    }

    // 훔치기 이벤트 성공0, 실패1
    public void EventDialougeStart()
    {
        switch ((int)GameSystem.Instance.Choose(npcState.eventChance))
        {
            case 0:
                IngameDialogue.Instance.ShowDialogue(npcState.eventDialouge[0]);
                // MINMONEY 부터 MAXMONEY 까지
                int money = Random.Range(npcState.getMoney[0], npcState.getMoney[1] + 1);
                DataManager.Instance.MoneyAdd(money);
                UImanager.Instance.ShowMoneyChange(money);
                // 악명
                DataManager.Instance.pData.karma += npcState.karma;
                break;
            case 1:
                IngameDialogue.Instance.ShowDialogue(npcState.eventDialouge[1]);
                npcState.like.like -= npcState.failLike;
                break;
        }
    }
}
