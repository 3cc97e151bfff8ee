/*
 * Receives drops of InventoryItem objects and moves or swaps them, keeping inv.items, each item's
 * `slot` field and its parent transform in step.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Slot : MonoBehaviour, IDropHandler
{
    public int index;

    Inventory inv;

    // Start is called before the first frame update
    void Start()
    {
        inv = UImanager.Instance.inventory.GetComponent<Inventory>();
    }

    public void OnDrop(PointerEventData eventData)
    {
        InventoryItem dragItem = eventData.pointerDrag.GetComponent<InventoryItem>();
        // Only inventory items drop here; a dragged shop entry has no InventoryItem.
        if (dragItem == null) { return; }

        // Empty target: the old index is cleared with a fresh -1 record and the item moves here.
        if (inv.items[index].ID == -1)
        {
            inv.items[dragItem.slot] = new itemBase();
            inv.items[index] = dragItem.item;
            dragItem.slot = index;

            dragItem.transform.SetParent(transform);
            dragItem.transform.position = transform.position;
        }
        else if (dragItem.slot != index)
        {
            // Swap: child 0 is taken as the occupant. Dragging from slot 2 onto slot 5 sends the
            // occupant to 2 and the dragged item to 5.
            Transform item = transform.GetChild(0);
            item.GetComponent<InventoryItem>().slot = dragItem.slot;
            item.transform.SetParent(inv.slots[dragItem.slot].transform);
            item.transform.position = inv.slots[dragItem.slot].transform.position;

            dragItem.transform.SetParent(transform);
            dragItem.transform.position = transform.position;

            // Reads dragItem.slot while it still holds the old index, so this must stay before
            // dragItem.slot is updated.
            inv.items[dragItem.slot] = item.GetComponent<InventoryItem>().item;
            inv.items[index] = dragItem.item;
            dragItem.slot = index;
        }

        inv.curItemIndex = index;
        
        
        
    }
}
