/*
 * Serializable item records plus the component that drags an inventory item between slots.
 * itemBase holds the fields every item shares, and UsableItem and EquipmentItem add effect and
 * stat fields, which ItemDataBase fills from CSV. Pressing a filled InventoryItem selects its
 * slot, lifts it out and opens the tooltip. Dragging moves it, and releasing puts it back under
 * the slot in `slot`, which Slot.OnDrop changes on a drop.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[Serializable]
public class itemBase
{
    public int ID;
    public string koreaName;
    public string name;
    public string type;
    public int typeNum;
    public string desc;
    public bool isSell;
    public bool isDump;
    public int buyCost;
    public int sellCost;
    public Sprite sprite;

    public itemBase()
    {
        // ID -1 marks an empty record; InventoryItem skips it, and Slot.OnDrop writes it to clear
        // a slot.
        ID = -1;
    }
};

[Serializable]
public class UsableItem : itemBase
{
    public int expiryDate;
    public int hungry;
    public int thirsty;
    public int alchol;
    public int stress;
    public int fatigue;
    public int temp;
    public string isAnim;
};

[Serializable]
public class EquipmentItem : itemBase
{
    public int ability;
    public int durability;
    public int str;
    public int fri;
    public int luk;
    public int spd;
    public int hungry;
    public int thirsty;
    public int alchol;
    public int stress;
    public int fatigue;
    public int temp;
};

public class InventoryItem : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public itemBase item;
    public int slot;
    Vector2 offset;

    Inventory inv;
    InventoryTooltip tooltip;
    // Start is called before the first frame update
    public void Start()
    {
        inv = UImanager.Instance.inventory.GetComponent<Inventory>();
        tooltip = inv.GetComponent<InventoryTooltip>();
    }

    public int amount = 1;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (item.ID != -1)
        {
            inv.curItemIndex = slot;
            // Grab offset: a pointer at (110,50) on an item at (100,40) gives (10,10), so the item
            // keeps its grab point instead of jumping to the pointer.
            offset = eventData.position - (Vector2)transform.position;
            transform.SetParent(transform.parent.parent);
            transform.position = eventData.position - offset;

            // Lets the drop raycast reach the slot beneath the dragged item.
            transform.GetComponent<Image>().raycastTarget = false;

            tooltip.Activate(item);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (item.ID != -1)
        {
            transform.position = eventData.position - offset;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.SetParent(inv.slots[slot].transform);
        transform.position = inv.slots[slot].transform.position;

        transform.GetComponent<Image>().raycastTarget = true;

        inv.curItemIndex = slot;
    }
}
