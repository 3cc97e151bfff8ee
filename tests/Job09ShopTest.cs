/*
 * Checks the shop panel that MethodCaller.ShowShop(n) or btn_shop opens alongside the inventory.
 * Each stock item becomes a slot holding a ShopItem, and a pointer down on one fills the tooltip
 * with its title and buy price. btn_buy checks money first, then inventory space, before moving
 * the item into the first free inventory slot and reporting on the message bar. Escape closes both
 * panels, resets the menu state and destroys the shop's slots.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Job09ShopTest : GameTest
    {
        /// <summary>
        /// Null until an item has been pressed.
        /// </summary>
        static GameObject Tooltip { get { return Host.Find("Canvas/shop/tooltip"); } }

        [Fact]
        public void ShowShopListsItsStockWithTooltipsBuysAndEscapeCloses()
        {
            GameWithPlayerFree();
            Do("call MethodCaller MethodCaller.ShowShop 2");
            Assert.True(Shop.Instance.GetComponent<Canvas>().enabled);
            Assert.Equal(MenuState.shop, UImanager.Instance.currentMenu);
            Assert.True(UImanager.Instance.inventory.GetComponent<Canvas>().enabled);
            // Shop 2's stock lists these IDs in this order.
            Assert.Equal(new[] { 5006, 5007, 5008, 4004 }, Shop.Instance.slots.Select(s => s.GetComponent<ShopItem>().item.ID));
            Assert.Null(Tooltip);

            string[] titles = { "땅콩", "마른 오징어", "소시지", "맥주" };
            for (int i = 0; i < titles.Length; i++)
            {
                itemBase item = Shop.Instance.slots[i].GetComponent<ShopItem>().item;
                Do("down Canvas/shop/slotPanel/" + item.name);
                Assert.Equal(titles[i], ShownText("Canvas/shop/tooltip/txt_title"));
                Assert.Equal("구매가 " + item.buyCost + " $", ShownText("Canvas/shop/tooltip/txt_buyCost"));
            }

            // The buy button acts on the last item pressed, the one in slot 3.
            int cost = Shop.Instance.slots[3].GetComponent<ShopItem>().item.buyCost;
            Do("click Canvas/shop/tooltip/btn_buy");
            Assert.Equal(300 - cost, (int)DataManager.Instance.money);
            // The purchase lands in the first free inventory slot, index 0.
            Assert.Equal(4004, Inventory.Instance.items[0].ID);
            Assert.Equal("맥주을(를) 구매했습니다.", MessageBarText);
            Assert.Equal((300 - cost) + " $", Inventory.Instance.txt_money.text);

            Do("key Escape");
            Assert.False(Shop.Instance.GetComponent<Canvas>().enabled);
            Assert.False(Shop.Instance.isActived);
            Assert.Null(Tooltip);
            Assert.False(UImanager.Instance.inventory.GetComponent<Canvas>().enabled);
            Assert.Equal(MenuState.none, UImanager.Instance.currentMenu);
            // Closing destroys the slot objects, not just the canvas.
            Assert.Equal(0, Host.Find("Canvas/shop/slotPanel").transform.childCount);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ShopButtonOpensItsStoreAndBuyingNeedsMoneyThenSpace()
        {
            GameWithPlayerFree();
            Do("click Canvas/inGame/btn_shop");
            // btn_shop opens a different stock from shop 2's.
            Assert.Equal(new[] { 1001, 2000, 2001, 2002, 0, 1 }, Shop.Instance.slots.Select(s => s.GetComponent<ShopItem>().item.ID));

            Do("down Canvas/shop/slotPanel/" + Shop.Instance.slots[0].name);
            DataManager.Instance.money = 0;
            Do("click Canvas/shop/tooltip/btn_buy");
            Assert.Equal("돈이 부족합니다.", MessageBarText);
            // CanAddItem is still true, so the refusal came from money alone.
            Assert.True(Inventory.Instance.CanAddItem());
            Assert.Equal(-1, Inventory.Instance.items[0].ID);

            DataManager.Instance.money = 5000;
            // Filling all SLOT_AMOUNT slots makes space the only remaining bar; money and the
            // inventory stay unchanged.
            for (int i = 0; i < DataManager.SLOT_AMOUNT; i++)
                Inventory.Instance.AddItem(5001);
            Do("click Canvas/shop/tooltip/btn_buy");
            Assert.Equal("인벤토리 공간이 부족합니다.", MessageBarText);
            Assert.Equal(5000, (int)DataManager.Instance.money);
            Assert.DoesNotContain(Inventory.Instance.items, it => it.ID == 1001);
            Assert.Empty(Engine.Errors);
        }
    }
}
