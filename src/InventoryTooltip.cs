/*
 * Shows details for the inventory item chosen in InventoryItem.OnPointerDown and runs the use,
 * sell and destroy buttons on it. Start looks up the child widgets by name, wires the buttons and
 * hides the panel, so it must run before Activate. Activate stores the item and fills the text. It
 * also closes the shop tooltip and picks which buttons show, based on the item's class and whether
 * the shop is open. Each button handler acts on that stored item and then calls the inventory's
 * argument-less RemoveItem.
 */
using UnityEngine;
using UnityEngine.UI;
public class InventoryTooltip : MonoBehaviour
{
    private itemBase item;

    private Image img_icon;
    private Text txt_title;
    private Text txt_category;
    private Text txt_desc;
    private Text txt_sellCost;
    private GameObject tooltip;

    private Button btn_use;
    private Button btn_sell;
    private Button btn_destroy;

    /// <summary>
    /// Weights passed to GameSystem.Choose in UseItem; a result of index 0, the 0.2 entry, triggers
    /// the infection.
    /// </summary>
    private float[] infectionWeights = { 0.2f, 0.8f };

    private void Start()
    {
        tooltip = transform.Find("tooltip").gameObject;
        btn_use = tooltip.transform.Find("btn_use").GetComponent<Button>();
        btn_use.onClick.AddListener(() => { UseItem(); });
        btn_destroy = tooltip.transform.Find("btn_destroy").GetComponent<Button>();
        btn_destroy.onClick.AddListener(() => { RemoveItem(); });
        btn_sell = tooltip.transform.Find("btn_sell").GetComponent<Button>();
        btn_sell.onClick.AddListener(() => { SellItem();  });
        img_icon = tooltip.transform.Find("img_icon").GetComponent<Image>();
        txt_title = tooltip.transform.Find("txt_title").GetComponent<Text>();
        txt_category = tooltip.transform.Find("txt_category").GetComponent<Text>();
        txt_desc = tooltip.transform.Find("txt_desc").GetComponent<Text>();
        txt_sellCost = tooltip.transform.Find("txt_sellCost").GetComponent<Text>();
        
        tooltip.SetActive(false);
    }

    public void Activate(itemBase _item)
    {
        item = _item;
        ConstructDataString();
        // Hides the shop's panel as this one opens.
        UImanager.Instance.shop.GetComponent<ShopTooltip>().Deactivate();
        tooltip.SetActive(true);
        // Destroying is offered only while the shop is closed, and selling only while it is open
        // (see ConstructDataString).
        btn_destroy.gameObject.SetActive(!Shop.Instance.isActived);
        // Only consumables can be used.
        btn_use.gameObject.SetActive(item is UsableItem);
    }

    public void Deactivate()
    {
        tooltip.SetActive(false);
    }

    public void ConstructDataString()
    {
        img_icon.sprite = item.sprite;
        txt_title.text = item.koreaName;
        txt_category.text = item.type;
        txt_desc.text = item.desc;
        
        if (item.isSell)
        {
            txt_sellCost.text = "판매가 " + item.sellCost + " $";
        }
        else
        {
            txt_sellCost.text = "판매불가";
        }

        if (Shop.Instance.isActived)
        {
            // Items sell only while the shop is open.
            btn_sell.gameObject.SetActive(item.isSell);
        }
        else
        {
            btn_sell.gameObject.SetActive(false);
        }


    }

    private void BuyItem()
    {
        BGMmanager.Instance.PlayEffectSound(eSound.buy);
        UImanager.Instance.inventory.AddItem(item.ID);
    }
    private void RemoveItem()
    {

        UImanager.Instance.inventory.RemoveItem();

    }

    private void SellItem()
    {
        BGMmanager.Instance.PlayEffectSound(eSound.buy);
        DataManager.Instance.MoneyAdd(item.sellCost);
        UImanager.Instance.inventory.RemoveItem();
    }

    private void UseItem()
    {
        BGMmanager.Instance.PlayEffectSound(eSound.eat);
        // The use button shows for consumables only (Activate).
        UsableItem usableItem = (UsableItem)item;
        // The infection check below needs three things: hunger at 200 or more before this item's
        // effect, a drink (ID 4005 gives 4005*0.001 = 4, usableDrink), and Choose returning index
        // 0. When it fires it only sets the death state, so the effects below still apply and the
        // item is still consumed.
        UImanager.Instance.ShowMessage(item.koreaName + "을(를) 먹었습니다.");

        /// 세균감염 2/10 확률로 발생
        if((DataManager.Instance.pData.stats["hunger"].value>=200)&&((int)(usableItem.ID*0.001f) == (int)eItemType.usableDrink)
            &&((int)GameSystem.Instance.Choose(infectionWeights)==0))
        {
            PlayerManager.Instance.Dead = DeadState.Obstruction;
            GameSystem.Instance.isDying = true;
        }




        // Each nonzero field is passed to the matching stat by key; a zero field leaves that stat
        // untouched.
        if (usableItem.hungry != 0)
        {
            DataManager.Instance.pData.stats["hunger"].usedItem(usableItem.hungry);
        }
        if (usableItem.thirsty!= 0)
        {
            DataManager.Instance.pData.stats["thirsty"].usedItem(usableItem.thirsty);
        }
        if (usableItem.alchol != 0)
        {
            DataManager.Instance.pData.stats["alchol"].usedItem(usableItem.alchol);
        }
        if (usableItem.stress != 0)
        {
            DataManager.Instance.pData.stats["stress"].usedItem(usableItem.stress);
        }
        if (usableItem.fatigue != 0)
        {
            DataManager.Instance.pData.stats["fatigue"].usedItem(usableItem.fatigue);
        }
        if (usableItem.temp != 0)
        {
            DataManager.Instance.pData.stats["temp"].usedItem(usableItem.temp);
        }
        // Refreshes the UI after the stats change and before the used item leaves the inventory.
        UImanager.Instance.UIchange();
        UImanager.Instance.inventory.RemoveItem();

    }
}
