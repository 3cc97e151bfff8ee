/*
 * Covers the inventory opened by btn_inven. Inventory.items holds one ID per slot, with -1 marking
 * an empty one, and each Slot(Clone) has a matching child object named after the item. A pointer
 * down then up on an item opens the tooltip, whose buttons use or destroy it, or sell it while a
 * shop is open. Saved items reload into the same slots, and dragging moves an item or swaps two.
 * Drinking at hunger 200 can start an infection that ends as DeadState.Obstruction.
 */
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Job 8: the inventory opened by btn_inven, its item pointer events and tooltip buttons.</summary>
    public class Job08InventoryTest : GameTest
    {
        /// <summary>
        /// Slot objects are addressed by index, as Slot(Clone)[i], under this panel.
        /// </summary>
        const string Slots = "Canvas/inventory/slotPanel/";
        const string Tip = "Canvas/inventory/tooltip/";

        static Inventory Inv { get { return Inventory.Instance; } }
        /// <summary>Items added as a purchase would; they can be tapped from the next frame.</summary>
        static void Add(params int[] ids)
        {
            foreach (int id in ids)
                Inv.AddItem(id);
            Engine.Frame();
        }

        static float Need(string key) { return DataManager.Instance.pData.stats[key].value; }

        /// <summary>A tap on the item in slot i (its name is the item's English name).</summary>
        static void Pick(int slot, string name)
        {
            // The down goes to the item inside its slot. The up is sent to the item's path
            // directly under slotPanel, where it sits after the down.
            Do("down " + Slots + "Slot(Clone)[" + slot + "]/" + name);
            Do("up " + Slots + name);
        }

        [Fact]
        public void SavedItemsFillSlotsAndUsingOneEmptiesIt()
        {
            // Items added and saved in one game are loaded by the next, in the same slots.
            Game();
            Add(4001, 5001, 1001);
            DataManager.Instance.SaveData(false);
            GameWithPlayerFree();
            Do("click Canvas/inGame/btn_inven");
            Assert.True(Inv.GetComponent<Canvas>().enabled);
            Assert.Equal(MenuState.inventory, UImanager.Instance.currentMenu);
            Assert.Equal("300 $", Inv.txt_money.text);
            // The first three slots keep their order, and the fourth is empty (-1).
            Assert.Equal(new[] { 4001, 5001, 1001, -1 }, new[] { Inv.items[0].ID, Inv.items[1].ID, Inv.items[2].ID, Inv.items[3].ID });
            Assert.NotNull(Host.Find(Slots + "Slot(Clone)[1]/Bread"));
            // equipment can't be used
            Pick(2, "Coat");
            // Equipment opens a tooltip without a use button.
            Assert.Null(Host.Find(Tip + "btn_use"));

            DataManager.Instance.pData.stats["thirsty"].SetValue(100);
            Pick(0, "Water");
            Assert.Equal("생수", ShownText(Tip + "txt_title"));
            Do("click " + Tip + "btn_use");
            // Water lowers thirst by 60, from 100 to 40.
            Assert.Equal(40f, Need("thirsty"));
            Assert.Equal(-1, Inv.items[0].ID);
            // Using an item empties both the ID and the slot's child and closes the tooltip.
            Assert.Equal(0, Inv.slots[0].transform.childCount);
            Assert.Null(GameObject.Find(Tip));

            Do("click Canvas/inventory/btn_close");
            Assert.False(Inv.GetComponent<Canvas>().enabled);
            Assert.Equal(MenuState.none, UImanager.Instance.currentMenu);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void InfectionOnlyFromADrinkAtFullHunger()
        {
            GameWithPlayerFree();
            Do("click Canvas/inGame/btn_inven");
            // the 2-in-10 roll made certain
            typeof(InventoryTooltip).GetField("infectionWeights", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(Inv.GetComponent<InventoryTooltip>(), new float[] { 1f, 0f });
            // 199 and 200 bracket the boundary. Candy never infects at either value, and water
            // infects only at 200.
            foreach (int hunger in new[] { 199, 200 })
            {
                DataManager.Instance.pData.stats["hunger"].SetValue(hunger);
                Add(5010);
                Pick(0, "Candy");
                Do("click " + Tip + "btn_use");
                Assert.False(GameSystem.Instance.isDying);
                // Hunger is set again because eating the candy changed it.
                DataManager.Instance.pData.stats["hunger"].SetValue(hunger);
                Add(4001);
                Pick(0, "Water");
                Do("click " + Tip + "btn_use");
                Assert.Equal(hunger == 200, GameSystem.Instance.isDying);
            }
            // The infection goes on to set Obstruction as the death state.
            Assert.Equal(DeadState.Obstruction, PlayerManager.Instance.Dead);
        }

        [Fact]
        public void DragMovesOrSwapsAndDestroyAndSellEmptyTheSlot()
        {
            GameWithPlayerFree();
            Do("click Canvas/inGame/btn_inven");
            Add(4001, 5001);
            // Dragging to an empty slot moves the item; dragging onto an occupied slot swaps the
            // two.
            Drag(0, "Water", 3);
            Assert.Equal(new[] { -1, 5001, -1, 4001 }, new[] { Inv.items[0].ID, Inv.items[1].ID, Inv.items[2].ID, Inv.items[3].ID });
            Drag(1, "Bread", 3);
            Assert.Equal(new[] { 4001, 5001 }, new[] { Inv.items[1].ID, Inv.items[3].ID });
            Assert.NotNull(Host.Find(Slots + "Slot(Clone)[1]/Water"));
            Assert.NotNull(Host.Find(Slots + "Slot(Clone)[3]/Bread"));
            // dropped on no slot, it goes back to its own
            Do("drag " + Slots + "Slot(Clone)[1]/Water Canvas/inventory/txt_money");
            Assert.NotNull(Host.Find(Slots + "Slot(Clone)[1]/Water"));
            Assert.Equal(4001, Inv.items[1].ID);

            Pick(3, "Bread");
            // Destroying pays nothing: money stays at 300.
            Do("click " + Tip + "btn_destroy");
            Assert.Equal(-1, Inv.items[3].ID);
            Assert.Equal(300, (int)DataManager.Instance.money);

            // in a shop the destroy button gives way to selling: water sells for 2
            Do("call MethodCaller MethodCaller.ShowShop 0");
            Pick(1, "Water");
            Assert.Null(GameObject.Find(Tip + "btn_destroy"));
            Do("click " + Tip + "btn_sell");
            // Selling adds 2 and updates txt_money at once.
            Assert.Equal(302, (int)DataManager.Instance.money);
            Assert.Equal("302 $", Inv.txt_money.text);
            Assert.Equal(-1, Inv.items[1].ID);
            // out of the shop nothing sells
            Do("key Escape");
            Do("click Canvas/inGame/btn_inven");
            Add(4001);
            Pick(0, "Water");
            Assert.Null(GameObject.Find(Tip + "btn_sell"));
            Assert.Empty(Engine.Errors);
        }

        /// <summary>
        /// Drops the item in slot from onto the Slot(Clone) at index to.
        /// </summary>
        static void Drag(int from, string name, int to)
        {
            Do("drag " + Slots + "Slot(Clone)[" + from + "]/" + name + " " + Slots + "Slot(Clone)[" + to + "]");
        }
    }
}
