/*
 * Serializable per-NPC record filled by NPcManager. It holds flags, theft-event numbers and
 * dialogue graphs, and GetTextDialouge chooses a like graph by level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TAO.Dialogue;



[Serializable]
public class NpcState 
{
  
    public int ID;
    public NpcLike like;
    public string npcName;
    public bool isEvent;
    public bool isLike;
    public bool isFight;
    public bool isEnding;
    public bool todayEvent;
    public int[] getMoney;
    public int failLike;
    public int karma;   

    public List<DialogueGraph> normalDialogue;
    public DialogueGraph exitDialogue;
    public DialogueGraph questDialogue;
    public DialogueGraph[] likeDialouge;
    public List<DialogueGraph> eventDialouge;
    public DialogueGraph choiceDialogue;

    public float[] eventChance; // 성공,실패 확률
    
    public NpcState() 
    {
        // Created up front so loaders can add to like and the lists without null checks.
        like = new NpcLike();
        normalDialogue = new List<DialogueGraph>();
        eventDialouge = new List<DialogueGraph>();
    }

    public void setChance(float succes) 
    {
        float fail = 1- succes;
        // For example, setChance(0.3f) stores {0.3, 0.7}.
        eventChance = new float[] {succes,fail};
    }

    public DialogueGraph GetTextDialouge() 
    {
        if (isLike == false) 
        {
            return likeDialouge[0];
        }
        else 
        {
            // likeDialouge must have more entries than the highest level getLevel returns.
            return likeDialouge[like.getLevel()];
        }
    }
}
