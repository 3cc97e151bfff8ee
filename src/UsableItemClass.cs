/*
 * Serializable data for one usable item: ID and text fields, shelf life, whether it can be sold or
 * dumped, its effects on hunger, thirst, alcohol, stress, fatigue and body temperature, its
 * animation field, its buy and sell prices, and its sprite.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class UsableItemClass
{
    public int ID;
    public string koreaName;
    public string name;
    public string type;
    public string desc;

    public int expiryDate;

    public bool isSell;
    public bool isDump;

    public int hungry;//배고픔
    public int thirsty; //갈증
    public int alchol; //알콜

    public int stress; //스트레스
    public int fatigue; //피로
   
    public int temp; //체온

    public string isAnim;
    public int buyCost;
    public int sellCost;

    public Sprite sprite;
}
