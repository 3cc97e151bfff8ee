using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop window beside the inventory, on the same object as ShopTooltip. Each stocked ID of the
/// chosen eSHOP gets one ShopItem under slotPanel; buying is done by ShopTooltip.
/// </summary>
public class Shop : MonoBehaviour
{
    private static Shop _instance = null;
    public static Shop Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Shop)) as Shop;
                if (_instance == null)
                {
                    Debug.LogError("not");
                }
            }
            return _instance;
        }
    }

    private ItemDataBase itemDataBase;

    public List<GameObject> slots = new List<GameObject>();

    private Transform slotPanel;

    public GameObject shopItem;

    public bool isActived; //상점이 열려 있는가

    // Start is called before the first frame update
    void Start()
    {
        itemDataBase = DataManager.Instance.GetComponent<ItemDataBase>();
        GetComponent<Canvas>().enabled = false;
        slotPanel = transform.Find("slotPanel");
    }

    /// <summary>
    /// IDs come from ShopItemDataBase.items by the eSHOP's position.
    /// </summary>
    public void ShowShop(eSHOP shop)
    {
        int[] stock = ShopItemDataBase.items[(int)shop];
        for (int i = 0; i < stock.Length; i++)
        {
            itemBase itemToShow = itemDataBase.GetItemData(stock[i]);
            GameObject itemObj = Instantiate(shopItem, slotPanel);
            itemObj.GetComponent<ShopItem>().item = itemToShow;
            itemObj.GetComponent<ShopItem>().slot = i;
            itemObj.GetComponent<Image>().sprite = itemToShow.sprite;
            itemObj.name = itemToShow.name;
            slots.Add(itemObj);
        }

        GetComponent<Canvas>().enabled = true;
        UImanager.Instance.currentMenu = MenuState.shop;    //현재 메뉴상태를 상점으로 전환한다
        isActived = true;
    }

    /// <summary>
    /// Empties and hides the shop, both tooltips and the inventory; HideInventory sets the menu
    /// back to none.
    /// </summary>
    public void ExitShop()
    {
        for (int i = 0; i < slots.Count; i++)
        {
            Destroy(slots[i]);
        }
        slots.Clear();

        GetComponent<ShopTooltip>().Deactivate();
        GetComponent<Canvas>().enabled = false;
        UImanager.Instance.inventory.GetComponent<InventoryTooltip>().Deactivate();
        UImanager.Instance.inventory.HideInventory();
        isActived = false;
    }
}
