/*
 * Holds a fixed jagged table of ints and the component for one shop entry. ShopItem finds the Shop
 * and its ShopTooltip on Start, and pressing an entry whose ID isn't -1 opens that tooltip for it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

internal class ShopItemDataBase
{
    /// <summary>
    /// Static and shared; rows have different lengths, so index each row by its own Length.
    /// </summary>
    public static int[][] items = {
        new int[] { 1001, 2000, 2001, 2002, 0, 1 },
        new int[] { 5001, 5002, 5003, 5004, 5005, 5009, 5010, 4001, 4002, 4003, 4004, 4005, 4006, 4007, 4008, 4009, 4010 },
        new int[] { 5006, 5007, 5008, 4004  },
        new int[] { 4011, 4012, 4013, 4014, 4015, 4016, 4017, 4018, 4019, 4020, 4021 },
        new int[] { 1, 2, 3, 4},
        new int[] { 5, 6, 7},
        new int[] { 5008, } };
}

public class ShopItem : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public itemBase item;
    public int slot;
    Vector2 offset;

    Shop shop;
    ShopTooltip tooltip;
    // Start is called before the first frame update
    void Start()
    {
        shop = UImanager.Instance.shop.GetComponent<Shop>();
        tooltip = shop.GetComponent<ShopTooltip>();
    }

    public int amount = 1;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (item.ID != -1)
        {
            tooltip.Activate(item);
        }
    }

    /// <summary>
    /// Dragging moves nothing here, yet a dragged entry can still reach Slot.OnDrop, which ignores
    /// it.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (item.ID != -1)
        {
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }
}
