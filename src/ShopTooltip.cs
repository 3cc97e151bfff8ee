/*
 * Shows the price and details of a shop entry and buys it into the inventory. Start looks up child
 * widgets by name, hides the panel and its not-enough-money popup, and wires the buy button.
 * Activate then stores the item and fills the text. BuyItem is the only place here that spends
 * money: it checks funds, then inventory space, and only when both pass does it subtract the cost,
 * add the item's ID and play the buy sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopTooltip : MonoBehaviour
{
    private itemBase item;

    private Image img_icon;
    private Text txt_title;
    private Text txt_category;
    private Text txt_desc;
    private Text txt_buyCost;
    private GameObject tooltip;

    private Button btn_buy;

    private Transform popupNotEnoughMoney;
    Coroutine lastRoutine;

    private void Start()
    {
        tooltip = transform.Find("tooltip").gameObject;
        img_icon = tooltip.transform.Find("img_icon").GetComponent<Image>();
        txt_title = tooltip.transform.Find("txt_title").GetComponent<Text>();
        txt_category = tooltip.transform.Find("txt_category").GetComponent<Text>();
        txt_desc = tooltip.transform.Find("txt_desc").GetComponent<Text>();
        txt_buyCost = tooltip.transform.Find("txt_buyCost").GetComponent<Text>();
        btn_buy = tooltip.transform.Find("btn_buy").GetComponent<Button>();
        // Found under the tooltip panel, so it can only be seen while the panel is active.
        popupNotEnoughMoney = tooltip.transform.Find("popupNotEnoughMoney");
        popupNotEnoughMoney.gameObject.SetActive(false);
        btn_buy.onClick.AddListener(() => { BuyItem();  });
        tooltip.SetActive(false);
    }

    public void Activate(itemBase _item)
    {
        item = _item;
        ConstructDataString();
        tooltip.SetActive(true);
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
        txt_buyCost.text = "구매가 " + item.buyCost + " $";
    }

    private void BuyItem()
    {
        // Money is read as a plain int before comparing. Free space is checked before any money is
        // taken, so a failed purchase costs nothing.
        if((int)DataManager.Instance.money >= item.buyCost)
        {
            if(Inventory.Instance.CanAddItem())
            {
                DataManager.Instance.MoneySubtract(item.buyCost);
                UImanager.Instance.inventory.AddItem(item.ID);
                UImanager.Instance.ShowMessage(item.koreaName + "을(를) 구매했습니다.");
                BGMmanager.Instance.PlayEffectSound(eSound.buy);
            }
            else
            {
                UImanager.Instance.ShowMessage("인벤토리 공간이 부족합니다.");
            }
        }
        else
        {
            // Each failure reports by message only and changes no money or items.
            UImanager.Instance.ShowMessage("돈이 부족합니다.");
        }   
    }

    /// <summary>
    /// Shows the popup for one second of scaled time, then hides it; it runs only when started with
    /// StartCoroutine.
    /// </summary>
    IEnumerator ShowNotEnoughMoneyPopup()
    {
        popupNotEnoughMoney.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        popupNotEnoughMoney.gameObject.SetActive(false);
    }

}
