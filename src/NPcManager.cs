/*
 * Builds the NPC roster and routes NPC conversations. NpcInit reads the NPCData CSV and adds one
 * NpcData component per row, fills its state from the columns, and loads its dialogue graphs from
 * Resources folders keyed by NPC ID; Awake then gathers those components into npcList.
 * DialogueStart picks the NPC being talked to and stores it in currentNPC, which the exit, event,
 * like, choice and ending calls all read, so DialogueStart must run first. The imprisonment
 * coroutine chains fades, a map change and a money reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TAO.Dialogue;
public class NPcManager : MonoBehaviour
{
    public List<Dictionary<string, object>> NpcData = new List<Dictionary<string, object>>();
  
    public NpcData[] npcList;

    public DialogueGraph theftOver;
    public DialogueGraph notTheft;
    public NpcDialogList dialogList ;
    private NpcData currentNPC;

    private static NPcManager _instance = null;

    public static NPcManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(NPcManager)) as NPcManager;
                if (_instance == null)
                {
                    Debug.LogError("not");
                }
            }
            return _instance;
        }
    }



    void Awake()
    {
        dialogList = GetComponent<NpcDialogList>();
        // NpcInit must run before GetComponents, or the components it adds would be missing from
        // npcList.
        NpcInit();
        npcList = gameObject.transform.GetComponents<NpcData>();
    }

    public void DialogueStart(int ID,bool random)
    {
        // Cleared first, so an ID with no match leaves currentNPC null.
        currentNPC = null;
        for (int i = 0; i < npcList.Length; i++)
        {
            if (ID == npcList[i].npcState.ID)
            {
                // Quest checks come before normal chatter and end the search. For example, NPC 9
                // shows Q012 only while q012Clear is false and the HopeAlba count is 5 or more.
                if (ID == 3 && DataManager.Instance.q014Clear)
                {
                    IngameDialogue.Instance.ShowDialogue(dialogList.Q014_learnSteel);
                    currentNPC = npcList[i];
                    break;
                }
                else if (ID == 5 && DataManager.Instance.playerHouseLock)
                {
                    IngameDialogue.Instance.ShowDialogue(dialogList.Q005_2);
                    currentNPC = npcList[i];
                    break;
                }
                else if (ID == 4 && DataManager.Instance.q009Clear == false)
                {
                    IngameDialogue.Instance.ShowDialogue(dialogList.Q009);
                    currentNPC = npcList[i];
                    break;
                }
                else if (ID == 9 && DataManager.Instance.q012Clear == false && GameSystem.Instance.GetAlbaCount(AlbaName.HopeAlba)>4)
                {
                    IngameDialogue.Instance.ShowDialogue(dialogList.Q012);
                    currentNPC = npcList[i];
                    break;
                }
                else if (ID == 16 && DataManager.Instance.q013Clear == false)
                {
                    IngameDialogue.Instance.ShowDialogue(dialogList.Q013);
                    currentNPC = npcList[i];
                    break;
                }

                if (random)
                {
                    // Random.Range with int bounds excludes the upper bound, so with 3 graphs the
                    // index is 0, 1 or 2. The NPC needs at least one normal graph.
                    int index = UnityEngine.Random.Range(0, npcList[i].npcState.normalDialogue.Count);
                    IngameDialogue.Instance.ShowDialogue(npcList[i].npcState.normalDialogue[index]);
                    currentNPC = npcList[i];
                    break;

                }
                else
                {
                    IngameDialogue.Instance.ShowDialogue(npcList[i].npcState.normalDialogue[0]);
                    currentNPC = npcList[i];
                }
               
            }
           
        }
    }

    public void exitDialogue()
    {
     
        // Uses the NPC chosen by the last DialogueStart.
        IngameDialogue.Instance.ShowDialogue(currentNPC.npcState.exitDialogue);
    }

    // 알바훔치기 퀘스트
    public void EventDialougeStart()
    {
        // Without the theft flag, the refusal graph is shown and the NPC state is left untouched.
        if (!DataManager.Instance.npcTheft)
        {
            IngameDialogue.Instance.ShowDialogue(notTheft);
            return;
        }
        if (currentNPC.npcState.todayEvent)
        {
            IngameDialogue.Instance.ShowDialogue(theftOver);
        }
        else
        {
            if (currentNPC.npcState.isEvent)
            {
                
                // todayEvent is set after the event starts, so a second try on the same day shows
                // theftOver. An NPC without isEvent gets no dialogue here.
                currentNPC.EventDialougeStart();
                currentNPC.npcState.todayEvent = true;
            }
        }   
    }
    public void LikeDialouge()
    {
        // NPCs without isLike show nothing here.
        if (currentNPC.npcState.isLike)
        {
            IngameDialogue.Instance.ShowDialogue(currentNPC.npcState.GetTextDialouge());
        }
    }
    public void StartChoice()
    {
        IngameDialogue.Instance.ShowDialogue(currentNPC.npcState.choiceDialogue);
    }

    public void ADDlike(int ID, int value)
    {

        for (int i = 0; i < npcList.Length; i++)
        {
            if (ID == npcList[i].npcState.ID)
            {

                // Adds to the first NPC with this ID. A negative value lowers like, and an unknown
                // ID changes nothing.
                npcList[i].npcState.like.like += value;
                break;

            }
        }
    }

    public void EndingStart() 
    {
        // Reads isEnding on the NpcData component itself, not on npcState.
        if (currentNPC.isEnding == true)
        {
            StartCoroutine(imprisonment());
        }
    }

    public IEnumerator imprisonment()
    {
        // The flag stays true for the whole sequence, from before the fade-out until the fade-in
        // finishes.
        GameSystem.Instance.isimprisonment = true;
        yield return StartCoroutine(UImanager.Instance.FadeOut(1.5f));
        UImanager.Instance.img_imprisonment.gameObject.SetActive(true);
        yield return StartCoroutine(UImanager.Instance.img_imprisonment.Sentence());
        // The map change and teleport happen while the screen is faded out and the sentence image
        // is shown.
        MapManager.Instance.NotFadeMapChange(0);
        PlayerManager.Instance.Player.transform.position = new Vector3(12.5f,-0.77f,-1);
        // Adds the negated balance, so 350 money becomes MoneyAdd(-350); the int cast drops any
        // fraction.
        DataManager.Instance.MoneyAdd(-(int)DataManager.Instance.money);
        yield return new WaitForSeconds(1f);
        UImanager.Instance.img_imprisonment.gameObject.SetActive(false);
        yield return StartCoroutine(UImanager.Instance.FadeIn(1.5f));
        GameSystem.Instance.isimprisonment = false;
    }

   



    void NpcInit()
    {
        NpcData = CSVparsing.Read("CSV/NPCData");
        List<int> keys = new List<int>();
        // Saved per-NPC event flags, keyed by NPC ID, restore todayEvent. NPCs without a saved
        // entry start at false.
        if (DataManager.Instance.NpcEvent.Count > 0)
        {
            keys = new List<int>(DataManager.Instance.NpcEvent.Keys);
        }
        for (int i = 0; i < NpcData.Count; i++)
        {
            NpcData npc = gameObject.AddComponent<NpcData>();
            // TryParse leaves ID at 0 when the cell is not an integer.
            int.TryParse(NpcData[i]["ID"].ToString(), out npc.npcState.ID);
            npc.npcState.npcName = NpcData[i]["NAME"].ToString();
            // Cells are lowercased before bool.Parse, which throws on any text other than true or
            // false.
            npc.npcState.isEvent = bool.Parse(NpcData[i]["isEvent"].ToString().ToLower());
            npc.npcState.isLike = bool.Parse(NpcData[i]["isLike"].ToString().ToLower());
            npc.npcState.isFight = bool.Parse(NpcData[i]["isFight"].ToString().ToLower());
            npc.npcState.isEnding = bool.Parse(NpcData[i]["ENDING"].ToString().ToLower());
            npc.npcState.todayEvent = false;
            if (keys.Count > 0)
            {
                for (int j = 0; j < keys.Count; j++)
                {
                    if (npc.npcState.ID == keys[j])
                    {
                        npc.npcState.todayEvent = DataManager.Instance.NpcEvent[keys[j]];
                    }
                }
            }

            
            UnityEngine.Object[] normalDialouges = Resources.LoadAll("NPCDialouge/" + npc.npcState.ID + "/normal");
            if (normalDialouges.Length > 0)
            {
                for (int j = 0; j < normalDialouges.Length; j++)
                {
                    
                    // The exact type check keeps only DialogueGraph assets from the folder.
                    if (normalDialouges[j].GetType() == typeof(TAO.Dialogue.DialogueGraph))
                    {
                        npc.npcState.normalDialogue.Add(normalDialouges[j] as DialogueGraph);
                    }
                }
            }

            // Resources.Load returns null when the asset is missing, so exitDialogue can be null.
            DialogueGraph exitDialouge = Resources.Load("NPCDialouge/" + npc.npcState.ID + "/exit/" + npc.npcState.ID + "_exit") as DialogueGraph;
            npc.npcState.exitDialogue = exitDialouge;
            // Like graphs are read from NPCDialouge/<ID>/like, one per like level in load order.
            npc.npcState.likeDialouge = Resources.LoadAll<DialogueGraph>("NPCDialouge/" + npc.npcState.ID + "/like");


            if (npc.npcState.isLike == true)
            {
                // LikePoint holds '/'-separated pairs of '|'-separated integers, so "10|1/30|2"
                // adds {10,1} and {30,2} to levelPoint. A malformed pair makes int.Parse throw.
                string[] pairs = NpcData[i]["LikePoint"].ToString().Split('/');
                for (int j = 0; j < pairs.Length; j++)
                {
                    string[] pair = pairs[j].Split('|');
                    int[] point = { int.Parse(pair[0]), int.Parse(pair[1]) };
                    npc.npcState.like.levelPoint.Add(point);
                }
            }

            if (npc.npcState.isEvent == true)
            {
                // TRY is the success chance; setChance stores it together with its complement.
                npc.npcState.setChance(float.Parse(NpcData[i]["TRY"].ToString()));
                npc.npcState.getMoney = new int[2] {int.Parse(NpcData[i]["MINMONEY"].ToString()), int.Parse(NpcData[i]["MAXMONEY"].ToString())};
                npc.npcState.failLike = int.Parse(NpcData[i]["FAILL"].ToString());
                npc.npcState.karma = int.Parse(NpcData[i]["KARMA"].ToString());
               
                // Loads event0 and event1. A missing asset is added as null, so list positions
                // stay fixed.
                for(int j = 0; j < 2; j++ ) 
                {
                    DialogueGraph _eventDialouge = Resources.Load("NPCDialouge/" + npc.npcState.ID + "/event/event" + j) as DialogueGraph;
                    npc.npcState.eventDialouge.Add(_eventDialouge);
                }
            }

        }
    }



}
