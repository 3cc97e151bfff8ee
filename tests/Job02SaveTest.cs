/*
 * Checks what a new game starts with, and that state saved on quit comes back after the program is
 * reset and the game is started again; the state is read through DataManager, Inventory,
 * GameSystem and NPcManager. A third test calls DataManager.SaveObject and LoadObject directly,
 * with no game running, to check which types a saved file may name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Job02SaveTest : GameTest
    {
        static GameDataClass Clock { get { return GameSystem.Instance.gameData; } }

        [Fact]
        public void NewGameStartsFresh()
        {
            Game();
            DataManager data = DataManager.Instance;
            Assert.Equal(300, (int)data.money);
            // Time counts minutes of the day, so 600 is 10:00 (the clock test shows 610 as "10 :
            // 10").
            Assert.Equal(1, Clock.Day);
            Assert.Equal(600f, Clock.Time);
            Assert.Equal(Week.MON, Clock.weekDay);
            // An ID of -1 marks an empty slot, as the third slot after two AddItem calls shows
            // below.
            Assert.All(Inventory.Instance.items, item => Assert.Equal(-1, item.ID));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void EverythingSavedOnQuitOutlivesARestartOfTheProgram()
        {
            Game();
            DataManager data = DataManager.Instance;
            data.money = 777;
            data.pData.karma = 4;
            data.pData.stats["hunger"].SetValue(55);
            Inventory.Instance.AddItem(4001);
            Inventory.Instance.AddItem(4004);
            GameSystem.Instance.albaNpcs[1].albaState.levelCount = 6;
            NPcManager.Instance.npcList[2].npcState.todayEvent = true;
            data.suddenResultList.Add(new SuddenResultclass { id = 4, count = 1 });
            data.deadNum[(int)DeadState.frozen] = 2;
            data.q006Clear = true;
            // the program ends (it saves on quit) and runs again: nothing in memory, the file read again
            Engine.Quit();
            Engine.Reset();
            // ObscuredPrefs is read once while GAME_DATA_PATH points elsewhere. The path is set
            // back before Scenes.Register and Game, so what loads comes from dataPath.
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath + "-other");
            ObscuredPrefs.HasKey("money");
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
            Scenes.Register();
            Game();

            data = DataManager.Instance;
            Assert.Equal(777, (int)data.money);
            Assert.Equal(4, data.pData.karma);
            Assert.Equal(55f, data.pData.stats["hunger"].value, 1);
            // The two items fill the first two slots in the order they were added, and the third
            // slot stays empty.
            Assert.Equal(new[] { 4001, 4004, -1 }, Inventory.Instance.items.Take(3).Select(i => i.ID));
            Assert.Equal(6, GameSystem.Instance.albaNpcs[1].albaState.levelCount);
            Assert.True(NPcManager.Instance.npcList[2].npcState.todayEvent);
            Assert.False(NPcManager.Instance.npcList[1].npcState.todayEvent);
            Assert.True(data.isSuddenResult(4));
            Assert.Equal(2, (int)data.deadNum[(int)DeadState.frozen]);
            // totalDeadNum is 2 with only the frozen count set, so after loading it follows the
            // per-kind counts.
            Assert.Equal(2, (int)data.totalDeadNum);
            Assert.True(data.q006Clear);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void SavedDataMayNameOnlyGameTypesAntiCheatTypesAndPlainCollections()
        {
            DataManager.SaveObject("ok", new Dictionary<string, ObscuredInt[]> { { "a", new ObscuredInt[] { 5 } } });
            Assert.Equal(5, (int)DataManager.LoadObject<Dictionary<string, ObscuredInt[]>>("ok")["a"][0]);

            DataManager.SaveObject("uri", new Uri("http://example.com/"));
            // SaveObject writes a Uri and an ArrayList without complaint. Only LoadObject refuses
            // them, with SerializationException, and it refuses the ArrayList even though it is a
            // collection.
            Assert.Throws<SerializationException>(() => DataManager.LoadObject<object>("uri"));
            DataManager.SaveObject("list", new System.Collections.ArrayList { 1 });
            Assert.Throws<SerializationException>(() => DataManager.LoadObject<object>("list"));
        }
    }
}
