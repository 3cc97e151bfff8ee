/*
 * Keeps a fixed-size grid of inventory slots and the item data behind each one. Init builds one
 * slot object and one placeholder item per slot, then fills them from the saved item ids held by
 * DataManager. The items list and the slots list share indexes: items[i] describes whatever item
 * object is parented under slots[i]. An entry whose ID is -1 counts as an empty slot when adding
 * or checking for space. The Remove methods pick a slot, either at random among matches or by
 * index, and then call RemoveItem(int), which lowers a stack by one or clears the slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    private static Inventory _instance = null;
    public static Inventory Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = FindObjectOfType(typeof(Inventory)) as Inventory;
                if (null == _instance)
                {
                    Debug.LogError("not");
                }
            }
            return _instance;
        }

    }
    private ItemDataBase itemDataBase;

    /// <summary>
    /// Parallel to slots by index; an entry with ID -1 is treated as empty by AddItem and
    /// CanAddItem.
    /// </summary>
    public List<itemBase> items = new List<itemBase>();
    public List<GameObject> slots = new List<GameObject>();

    private Transform slotPanel;

    public GameObject inventoryItem;
    public GameObject inventorySlot;

    /// <summary>
    /// Slot that the parameterless RemoveItem acts on; nothing in this class assigns it.
    /// </summary>
    public int curItemIndex;

    private int slotAmount;

    public Button btn_close;

    public Text txt_money;

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    public void Init()
    {
        itemDataBase = DataManager.Instance.GetComponent<ItemDataBase>();
        // The inventory starts hidden; ShowInventory turns the canvas back on.
        GetComponent<Canvas>().enabled = false;
        slotPanel = transform.Find("slotPanel");
        slotAmount = DataManager.SLOT_AMOUNT;

        for (int i = 0; i < slotAmount; i++)
        {
            slots.Add(Instantiate(inventorySlot));
            slots[i].transform.SetParent(slotPanel, false);
            // The Slot component learns its own position in the list, matching the index used in
            // items.
            slots[i].GetComponent<Slot>().index = i;

            // One placeholder per slot keeps items.Count equal to slots.Count, which AddItem and
            // RemoveItem rely on.
            items.Add(new itemBase());
        }

        // This runs only after every slot exists, because AddItem parents each new item object
        // under slots[i]. Saved ids of -1 are skipped inside AddItem.
        for (int i = 0; i < slotAmount; i++)
        {
            AddItem((int)DataManager.Instance.items[i]);
        }

        // The button and the money label are looked up by child name, replacing whatever the
        // inspector assigned.
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_close.onClick.AddListener(delegate {
            HideInventory();
        });

        txt_money = transform.Find("txt_money").GetComponent<Text>();
    }

    public void AddItem(int id)
    {
        if (id == -1) { return; }

        itemBase itemToAdd = itemDataBase.GetItemData(id);
        // The item goes into the first empty slot. If no slot is empty, nothing is placed and
        // nothing signals it, so callers can check CanAddItem first.
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].ID == -1)
            {
                items[i] = itemToAdd;
                GameObject itemObj = Instantiate(inventoryItem);
                itemObj.GetComponent<InventoryItem>().item = itemToAdd;
                itemObj.GetComponent<InventoryItem>().slot = i;
                
                itemObj.transform.SetParent(slots[i].transform, false);
                itemObj.GetComponent<Image>().sprite = itemToAdd.sprite;
                itemObj.transform.localPosition = Vector3.zero;
                itemObj.name = items[i].name;
                break;
            }
        }
    }

    public bool CanAddItem()
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].ID == -1)
            {
                return true;
            }
        }
        return false;
    }

    public void RemoveItems(string[] typeNums)
    {
        List<int> list = new List<int>();

        for (int i = 0; i < typeNums.Length; i++)
        {
            int typeNum = 0;
            // When parsing fails, TryParse leaves 0, so an unreadable entry matches items whose
            // typeNum is 0.
            int.TryParse(typeNums[i], out typeNum);
            // A slot is added once for each entry it matches. For example, {"2","2"} with one
            // type-2 item in slot 3 gives list {3,3}.
            for (int k = 0; k < items.Count; k++)
            {
                if(items[k].typeNum == typeNum)
                {
                    list.Add(k);
                }
            }
        }

        if(list.Count > 0)
        {
            // The integer Random.Range excludes its upper bound, so each entry in list has an
            // equal chance of being picked.
            int _rand = Random.Range(0, list.Count);
            RemoveItem(list[_rand]);
        }
    }

    public void RemoveItemType(int typeNum)
    {
        List<int> list = new List<int>();

        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].typeNum == typeNum)
            {
                list.Add(i);
            }
        }

        if (list.Count > 0)
        {
            int _rand = Random.Range(0, list.Count);
            RemoveItem(list[_rand]);
        }
    }

    public void RemoveItemState(string use)
    {
        List<int> list = new List<int>();

        // Only "usable" (typeNum -1) and "Equipment" (typeNum above 0) are handled; any other
        // string removes nothing.
        if (use.Equals("usable"))
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].typeNum == -1)//이 아이템이 고정형 아이템일때
                {
                    list.Add(i);
                }
            }

            if (list.Count > 0)
            {
                int _rand = Random.Range(0, list.Count);
                RemoveItem(list[_rand]);
            }
        }
        else if(use.Equals("Equipment"))
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].typeNum > 0)//이 아이템이 배치형 아이템일때
                {
                    list.Add(i);
                }
            }

            if (list.Count > 0)
            {
                int _rand = Random.Range(0, list.Count);
                RemoveItem(list[_rand]);
            }
        }
    }

    /// <summary>
    /// The slot at slotIndex must hold an item child; stacked items lose one, the last copy empties the slot.
    /// </summary>
    public void RemoveItem(int slotIndex)
    {
        InventoryItem _invenItem = slots[slotIndex].transform.GetChild(0).GetComponent<InventoryItem>();
        // An amount of 0 or less matches neither branch, and the slot is left as it is.
        if(_invenItem.amount > 1)
        {
            _invenItem.amount--;
            // The stack count label is the first child of the item object.
            _invenItem.transform.GetChild(0).GetComponent<Text>().text = _invenItem.amount.ToString();
        }
        else if (_invenItem.amount == 1)
        {
            // Destroy takes effect at the end of the frame, so the child is still under the slot
            // until then.
            Destroy(_invenItem.gameObject);
            // A fresh itemBase marks the slot as free again for AddItem.
            items[slotIndex] = new itemBase();
            GetComponent<InventoryTooltip>().Deactivate();
        }
    }

    public void RemoveItem()
    {
        InventoryItem _invenItem = slots[curItemIndex].transform.GetChild(0).GetComponent<InventoryItem>();
        if (_invenItem.amount > 1)
        {
            _invenItem.amount--;
            _invenItem.transform.GetChild(0).GetComponent<Text>().text = _invenItem.amount.ToString();
        }
        else if(_invenItem.amount == 1)
        {
            Destroy(_invenItem.gameObject);
            items[curItemIndex] = new itemBase();
            GetComponent<InventoryTooltip>().Deactivate();
        }
    }

    public bool CheckIfItemIsInInventory(itemBase _item)
    {
        for (int i = 0; i < items.Count; i++)
        {
            // Only IDs are compared, so any copy with the same ID counts as present.
            if (items[i].ID == _item.ID)
            {
                return true;
            }
        }
        return false;
    }

    public void ShowInventory()
    {
        UImanager.Instance.currentMenu = MenuState.inventory;    //현재 메뉴상태를 인벤토리로 전환한다
        GetComponent<InventoryTooltip>().Deactivate();
        GetComponent<Canvas>().enabled = true;

        // The label is refreshed on every open, so it shows DataManager's money at that moment.
        SetMoneyText();
    }

    public void HideInventory()
    {
        UImanager.Instance.currentMenu = MenuState.none;
        GetComponent<Canvas>().enabled = false;
    }

    public void SetMoneyText()
    {
        txt_money.text = DataManager.Instance.money.ToString() + " $";
    }
}
