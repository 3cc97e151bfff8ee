using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The dialogue panel as the player reads and taps it (shared by the job 9 to 13 tests).</summary>
    internal static class Chats
    {
        const string Chat = "Canvas/Dialog/DialoguePanel/DefaultChatInterface(Clone)";

        public static string Line
        {
            get { GameObject t = Host.Find(Chat + "/txt_dialog"); return t == null ? null : t.GetComponent<Text>().text; }
        }

        public static void Next() { Host.Run("click " + Chat); }

        public static void Choose(int i) { Host.Run("click Canvas/Dialog/DialoguePanel/DefaultChoiceInterface(Clone)/layout/ChoiceButton(Clone)[" + i + "]"); }

        /// <summary>A new game's opening played through: its two lines, then the player is free.</summary>
        public static void Opening()
        {
            Engine.RunUntil(() => Line != null, 5);
            Next();
            Next();
            Assert.True(Engine.RunUntil(() => PlayerMovement.Instance.CanInteraction(), 5));
        }

        public static string Message { get { return Host.Find("Canvas/Top/txt_quest").GetComponent<Text>().text; } }
    }

    public class Job09ShopTest : GameTest
    {
        static GameObject Tooltip { get { return Host.Find("Canvas/shop/tooltip"); } }

        [Fact]
        public void ShowShopListsItsStockWithTooltipsBuysAndEscapeCloses()
        {
            Game();
            Chats.Opening();
            Do("call MethodCaller MethodCaller.ShowShop 2");
            Assert.True(Shop.Instance.GetComponent<Canvas>().enabled);
            Assert.Equal(MenuState.shop, UImanager.Instance.currentMenu);
            Assert.True(UImanager.Instance.inventory.GetComponent<Canvas>().enabled);
            Assert.Equal(new[] { 5006, 5007, 5008, 4004 }, Shop.Instance.slots.Select(s => s.GetComponent<ShopItem>().item.ID));
            Assert.Null(Tooltip);

            string[] titles = { "땅콩", "마른 오징어", "소시지", "맥주" };
            for (int i = 0; i < titles.Length; i++)
            {
                itemBase item = Shop.Instance.slots[i].GetComponent<ShopItem>().item;
                Do("down Canvas/shop/slotPanel/" + item.name);
                Assert.Equal(titles[i], Host.Find("Canvas/shop/tooltip/txt_title").GetComponent<Text>().text);
                Assert.Equal("구매가 " + item.buyCost + " $", Host.Find("Canvas/shop/tooltip/txt_buyCost").GetComponent<Text>().text);
            }

            int cost = Shop.Instance.slots[3].GetComponent<ShopItem>().item.buyCost;
            Do("click Canvas/shop/tooltip/btn_buy");
            Assert.Equal(300 - cost, (int)DataManager.Instance.money);
            Assert.Equal(4004, Inventory.Instance.items[0].ID);
            Assert.Equal("맥주을(를) 구매했습니다.", Chats.Message);
            Assert.Equal((300 - cost) + " $", Inventory.Instance.txt_money.text);

            Do("key Escape");
            Assert.False(Shop.Instance.GetComponent<Canvas>().enabled);
            Assert.False(Shop.Instance.isActived);
            Assert.Null(Tooltip);
            Assert.False(UImanager.Instance.inventory.GetComponent<Canvas>().enabled);
            Assert.Equal(MenuState.none, UImanager.Instance.currentMenu);
            Assert.Equal(0, Host.Find("Canvas/shop/slotPanel").transform.childCount);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ShopButtonOpensItsStoreAndBuyingNeedsMoneyThenSpace()
        {
            Game();
            Chats.Opening();
            Do("click Canvas/inGame/btn_shop");
            Assert.Equal(new[] { 1001, 2000, 2001, 2002, 0, 1 }, Shop.Instance.slots.Select(s => s.GetComponent<ShopItem>().item.ID));

            Do("down Canvas/shop/slotPanel/" + Shop.Instance.slots[0].name);
            DataManager.Instance.money = 0;
            Do("click Canvas/shop/tooltip/btn_buy");
            Assert.Equal("돈이 부족합니다.", Chats.Message);
            Assert.True(Inventory.Instance.CanAddItem());
            Assert.Equal(-1, Inventory.Instance.items[0].ID);

            DataManager.Instance.money = 5000;
            for (int i = 0; i < DataManager.SLOT_AMOUNT; i++)
                Inventory.Instance.AddItem(5001);
            Do("click Canvas/shop/tooltip/btn_buy");
            Assert.Equal("인벤토리 공간이 부족합니다.", Chats.Message);
            Assert.Equal(5000, (int)DataManager.Instance.money);
            Assert.DoesNotContain(Inventory.Instance.items, it => it.ID == 1001);
            Assert.Empty(Engine.Errors);
        }
    }
}
