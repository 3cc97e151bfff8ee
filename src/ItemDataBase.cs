/*
 * Loads the item tables from two CSV resources, turns each row into a UsableItem or EquipmentItem,
 * and answers lookups by ID. Awake reads the raw rows and Start converts them; Awake runs before
 * Start on the same object. GetItemData finds nothing until Start has filled the lists. An item's
 * category is the integer part of its ID divided by 1000, matched against eItemType, and it picks
 * the list to search.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Values are the integer part of ID/1000 that GetItemData switches on: 0 to 3 are equipment, 4 to
/// 8 usable.
/// </summary>
public enum eItemType
{
    equipmentHead = 0,
    equipmentBody,
    equipmentArm,
    equipmentFoot,  // 신발
    usableDrink,
    usableSnack,
    usableFood,
    usableAlchol,
    usablePill,
};

public class ItemDataBase : MonoBehaviour
{
    /// <summary>
    /// CSV로 가져온 raw data를 리스트 형식으로 저장
    /// </summary>
    public List<Dictionary<string, object>> usableItemData = new List<Dictionary<string, object>>();
    public List<Dictionary<string, object>> equipmenItemData = new List<Dictionary<string, object>>();

    [SerializeField]
    public List<UsableItem> usableItems = new List<UsableItem>();
    [SerializeField]
    public List<EquipmentItem> equipmentItems = new List<EquipmentItem>();

    private void Awake()
    {
        equipmenItemData = CSVparsing.Read("CSV/EquipmentList");
        usableItemData = CSVparsing.Read("CSV/UsableList");
    }

    // Start is called before the first frame update
    void Start()
    {
        SetUsableItemList(usableItemData);
        SetEquipmentItemList(equipmenItemData);
    }



    /// <summary>
    /// 소비 아이템 리스트 세팅
    /// </summary>
    void SetUsableItemList(List<Dictionary<string, object>> objList)
    {
        // Columns are read by position in the first row's key order, so the CSV column order must
        // match the indexes below. An empty list fails here, since objList[0] does not exist.
        List<string> keys = new List<string>(objList[0].Keys);
        for (int i = 0; i < objList.Count; i++)
        {
            UsableItem item = new UsableItem();
            // A failed int.TryParse leaves the field at 0, so a blank or malformed cell becomes 0
            // rather than an error.
            int.TryParse(objList[i][keys[0]].ToString(), out item.ID);
            item.koreaName = objList[i][keys[1]].ToString();
            item.name = objList[i][keys[2]].ToString();
            item.type = objList[i][keys[3]].ToString();
            item.desc = objList[i][keys[4]].ToString();
            int.TryParse(objList[i][keys[5]].ToString(), out item.expiryDate);
            // bool.Parse throws on anything but true or false (case is lowered first), so these
            // two columns must hold one of them.
            item.isSell = bool.Parse(objList[i][keys[6]].ToString().ToLower());
            item.isDump = bool.Parse(objList[i][keys[7]].ToString().ToLower());
            int.TryParse(objList[i][keys[8]].ToString(), out item.hungry);
            int.TryParse(objList[i][keys[9]].ToString(), out item.thirsty);
            int.TryParse(objList[i][keys[10]].ToString(), out item.alchol);
            int.TryParse(objList[i][keys[11]].ToString(), out item.stress);
            int.TryParse(objList[i][keys[12]].ToString(), out item.fatigue);
            int.TryParse(objList[i][keys[13]].ToString(), out item.temp);
            item.isAnim = objList[i][keys[14]].ToString();
            int.TryParse(objList[i][keys[15]].ToString(), out item.buyCost);
            int.TryParse(objList[i][keys[16]].ToString(), out item.sellCost);
            int.TryParse(objList[i][keys[17]].ToString(), out item.typeNum);
            // Sprites are looked up by the English name; Resources.Load returns null when no
            // sprite has that path.
            item.sprite = Resources.Load<Sprite>("Sprites/UsableItem/" + item.name);

            usableItems.Add(item);
        }
    }
    /// <summary>
    /// 장비 아이템 리스트 세팅
    /// </summary>
    void SetEquipmentItemList(List<Dictionary<string, object>> objList)
    {
        List<string> keys = new List<string>(objList[0].Keys);
        for (int i = 0; i < objList.Count; i++)
        {
            EquipmentItem item = new EquipmentItem();
            int.TryParse(objList[i][keys[0]].ToString(), out item.ID);
            item.koreaName = objList[i][keys[1]].ToString();
            item.name = objList[i][keys[2]].ToString();
            item.type = objList[i][keys[3]].ToString();
            item.desc = objList[i][keys[4]].ToString();
            // The equipment table puts its price and flag columns in a different order from the
            // usable table, so the two loops' indexes are not interchangeable.
            int.TryParse(objList[i][keys[5]].ToString(), out item.buyCost);
            int.TryParse(objList[i][keys[6]].ToString(), out item.sellCost);
            item.isSell = bool.Parse(objList[i][keys[7]].ToString().ToLower());
            item.isDump = bool.Parse(objList[i][keys[8]].ToString().ToLower());
            int.TryParse(objList[i][keys[9]].ToString(), out item.ability);
            int.TryParse(objList[i][keys[10]].ToString(), out item.durability);
            int.TryParse(objList[i][keys[11]].ToString(), out item.str);
            int.TryParse(objList[i][keys[12]].ToString(), out item.fri);
            int.TryParse(objList[i][keys[13]].ToString(), out item.luk);
            int.TryParse(objList[i][keys[14]].ToString(), out item.spd);
            int.TryParse(objList[i][keys[15]].ToString(), out item.hungry);
            int.TryParse(objList[i][keys[16]].ToString(), out item.thirsty);
            int.TryParse(objList[i][keys[17]].ToString(), out item.alchol);
            int.TryParse(objList[i][keys[18]].ToString(), out item.stress);
            int.TryParse(objList[i][keys[19]].ToString(), out item.fatigue);
            int.TryParse(objList[i][keys[20]].ToString(), out item.temp);
            int.TryParse(objList[i][keys[21]].ToString(), out item.typeNum);
            item.sprite = Resources.Load<Sprite>("Sprites/EquipmentItem/" + item.name);

            equipmentItems.Add(item);
        }
    }

    public itemBase GetItemData(int _ID)
    {
        // Multiplying by 0.001f and truncating gives the category: 5003 gives 5, usableSnack, and
        // 2001 gives 2, equipmentArm.
        switch ((int)(_ID * 0.001f))
        {
            case (int)eItemType.equipmentHead:
            case (int)eItemType.equipmentBody:
            case (int)eItemType.equipmentArm:
            case (int)eItemType.equipmentFoot:
                // Linear search by exact ID; the first match wins if IDs repeat.
                for (int i = 0; i < equipmentItems.Count; i++)
                {
                    if (equipmentItems[i].ID == _ID)
                        return equipmentItems[i];
                }
                break;

            case (int)eItemType.usableDrink:
            case (int)eItemType.usableSnack:
            case (int)eItemType.usableFood:
            case (int)eItemType.usableAlchol:
            case (int)eItemType.usablePill:
                for (int i = 0; i < usableItems.Count; i++)
                {
                    if (usableItems[i].ID == _ID)
                        return usableItems[i];
                }
                break;
        }


        // Returns null for a category outside 0 to 8 or an ID not in its list. An empty record's
        // -1 gives -0.001, which truncates to 0, so it searches equipment and ends here.
        return null;
    }



}
