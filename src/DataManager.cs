/*
 * Holds the player's saved progress in memory and moves it to and from ObscuredPrefs. On Awake it
 * sizes the item and death-count arrays, then LoadData wipes the stored keys when the isNewGame
 * flag is true or missing, and reads each value back with its default. Scalars and flags sit under
 * their own keys. Collections and class objects are serialized with BinaryFormatter,
 * Base64-encoded and stored as strings by SaveObject, and LoadObject reads them back through a
 * binder that limits which types may be created. SaveData gathers live state from GameSystem,
 * NPcManager and Inventory before writing it, and sets the isNewGame flag that decides whether the
 * next load resets.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;



public class DataManager : MonoBehaviour
{
    private static DataManager _instance = null;

    public static DataManager Instance
    {
        get
        {
            // Finds the scene's DataManager on first access and caches it; if none exists it logs
            // an error and returns null, so the lookup is retried on the next access.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(DataManager)) as DataManager;
                if (_instance == null)
                    Debug.LogError("not");
            }
            return _instance;
        }
    }

    public PlayerData pData;

    public ObscuredInt totalAlbaCount;
    public ObscuredInt housePayday;
    public ObscuredInt mapSet01;

    public ObscuredBool q006Clear;
    public ObscuredBool q009Clear;
    public ObscuredBool q010Clear;
    public ObscuredBool q010_2Clear;
    public ObscuredBool q011Clear;
    public ObscuredBool q011_2Clear;
    public ObscuredBool q012Clear;
    public ObscuredBool q013Clear;
    public ObscuredBool q014Clear;

    /// <summary>
    /// Holds one counter per DeadState value, sized in Awake and stored under keys deadNum0,
    /// deadNum1 and so on; totalDeadNum is their sum, rebuilt on load.
    /// </summary>
    public ObscuredInt[] deadNum;
    public ObscuredInt learnSteelNum;

    /// <summary>
    /// Sets the fixed number of item slots, which are stored under keys items0 to items29.
    /// </summary>
    public static readonly int SLOT_AMOUNT = 30;

    public ObscuredBool q002FirstMoneyAlba = false;

    public ObscuredInt totalDeadNum = 0;

    //오브젝트
    public ObscuredBool playerHouseLock = false;
    public ObscuredBool npcTheft = false;

    public ObscuredBool isOutSleep = false;

    public List<SuddenResultclass> suddenResultList;

    /// <summary>
    /// Index-aligned with GameSystem.Instance.albaNpcs: entry i is saved from and restored to job
    /// NPC i.
    /// </summary>
    public List<AlbaState> AlbaNpcs;

    /// <summary>
    /// Maps each NPC state ID to its todayEvent flag, rebuilt from the live NPC list on every save.
    /// </summary>
    public Dictionary<int, bool> NpcEvent = new Dictionary<int, bool>();

    public GameDataClass gameData;

    /// <summary>
    /// Holds one item ID per slot; a slot with no stored key loads as -1.
    /// </summary>
    public ObscuredInt[] items;

    public ObscuredInt money
    {
        get;
        set;
    }

    void Awake()
    {

        // Both arrays must exist before LoadData runs, because its loops take their bounds from
        // the arrays' lengths.
        items = new ObscuredInt[SLOT_AMOUNT];
        deadNum = new ObscuredInt[Enum.GetValues(typeof(DeadState)).Length];
        LoadData();

    }

    void LoadData()
    {
        // The default of true means a first run, with no stored flag, also goes through the reset.
        if (ObscuredPrefs.GetBool("isNewGame", true))
        {
            ResetForNewGame();
        }

        // Defaults apply after a reset or on first run: 300 money, housePayday 2, and zero or
        // false for the rest.
        money = ObscuredPrefs.GetInt("money", 300);
        totalAlbaCount = ObscuredPrefs.GetInt("totalAlbaCount", 0);
        housePayday = ObscuredPrefs.GetInt("housePayday", 2);
        learnSteelNum = ObscuredPrefs.GetInt("learnSteelNum", 0);
        q002FirstMoneyAlba = ObscuredPrefs.GetBool("q002FirstMoneyAlba", false);
        //Q006
        q006Clear = ObscuredPrefs.GetBool("q006Clear", false);
        q009Clear = ObscuredPrefs .GetBool("q009Clear",false);
        q010Clear = ObscuredPrefs.GetBool("q010Clear", false);
        q010_2Clear = ObscuredPrefs.GetBool("q010_2Clear", false);
        q011Clear = ObscuredPrefs.GetBool("q011Clear", false);
        q011_2Clear = ObscuredPrefs.GetBool("q011_2Clear", false);
        q012Clear = ObscuredPrefs.GetBool("q012Clear", false);
        q013Clear = ObscuredPrefs.GetBool("q013Clear", false);
        q014Clear = ObscuredPrefs.GetBool("q014Clear", false);
        mapSet01 = ObscuredPrefs.GetInt("mapSet01", 0);
        //오브젝트
        npcTheft = ObscuredPrefs.GetBool("isTheft", false);
        playerHouseLock = ObscuredPrefs.GetBool("playerHouseLock", false);
        isOutSleep = ObscuredPrefs.GetBool("isOutSleep", false);


        // The sum is cleared so a repeated load does not add the counts on top of an old total.
        totalDeadNum = 0;
        // LoadObject returns an empty dictionary when the key is absent, so NpcEvent is never null
        // after loading.
        NpcEvent = LoadObject<Dictionary<int, bool>>("NpcEvent");

        for (int i = 0; i < deadNum.Length; i++)
        {
            deadNum[i] = ObscuredPrefs.GetInt("deadNum" + i, 0);
            totalDeadNum += deadNum[i];
        }
        suddenResultList = LoadObject<List<SuddenResultclass>>("suddenResultList");
        pData = LoadObject<PlayerData>("PlayerStat");
        AlbaNpcs = LoadObject<List<AlbaState>>("AlbaNpcs");
        // Saved job states go back to the job NPCs, in albaNpcs order, before their Start reads them.
        for (int i = 0; i < AlbaNpcs.Count; i++)
            GameSystem.Instance.albaNpcs[i].albaState = AlbaNpcs[i];
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = ObscuredPrefs.GetInt("items" + i, -1);
        }
        // The loaded game data goes straight to GameSystem; this class's own gameData field is
        // only filled during SaveData.
        GameSystem.Instance.gameData = LoadObject<GameDataClass>("GameData");
    }
    /// <summary>
    /// Deletes the progress keys so the next reads in LoadData fall back to their defaults. The
    /// deadNum keys and the isNewGame flag are left in place, so death counts carry over.
    /// </summary>
    public void ResetForNewGame()
    {
        ObscuredPrefs.DeleteKey("money");
        ObscuredPrefs.DeleteKey("totalAlbaCount");
        ObscuredPrefs.DeleteKey("housePayday");
        ObscuredPrefs.DeleteKey("learnSteelNum");
        ObscuredPrefs.DeleteKey("q002FirstMoneyAlba");
        ObscuredPrefs.DeleteKey("q006Clear");
        ObscuredPrefs.DeleteKey("q009Clear");
        ObscuredPrefs.DeleteKey("q010Clear");
        ObscuredPrefs.DeleteKey("q010_2Clear");
        ObscuredPrefs.DeleteKey("q011Clear");
        ObscuredPrefs.DeleteKey("q011_2Clear");
        ObscuredPrefs.DeleteKey("q012Clear");
        ObscuredPrefs.DeleteKey("q013Clear");
        ObscuredPrefs.DeleteKey("q014Clear");
        ObscuredPrefs.DeleteKey("mapSet01");
        //오브젝트
        ObscuredPrefs.DeleteKey("isTheft");
        ObscuredPrefs.DeleteKey("playerHouseLock");
        ObscuredPrefs.DeleteKey("isOutSleep");
        ObscuredPrefs.DeleteKey("NpcEvent");

        ObscuredPrefs.DeleteKey("suddenResultList");
        ObscuredPrefs.DeleteKey("PlayerStat");
        ObscuredPrefs.DeleteKey("AlbaNpcs");
        for (int i = 0; i < items.Length; i++)
            ObscuredPrefs.DeleteKey("items" + i);
        ObscuredPrefs.DeleteKey("GameData");
        
    }

    /// <summary>
    /// Reports whether any value is stored under the key, whatever its type.
    /// </summary>
    public bool isData(string key)
    {
        if (ObscuredPrefs.HasKey(key))
        {
            return true;
        }
        return false;
    }

    //현재 상태 저장
    public void SaveData(bool _isNewGame)
    {
        // The next LoadData reads this flag: true makes it wipe progress before loading.
        if (_isNewGame)
            ObscuredPrefs.SetBool("isNewGame", true);
        else
            ObscuredPrefs.SetBool("isNewGame", false);

        ObscuredPrefs.SetInt("money", money);
        ObscuredPrefs.SetInt("totalAlbaCount", totalAlbaCount);
        ObscuredPrefs.SetInt("housePayday", housePayday);
        ObscuredPrefs.SetInt("learnSteelNum", learnSteelNum);
        ObscuredPrefs.SetBool("q006Clear", q006Clear);
        ObscuredPrefs.SetBool("q002FirstMoneyAlba", q002FirstMoneyAlba);
        ObscuredPrefs.SetBool("q009Clear", q009Clear);
        ObscuredPrefs.SetBool("q010Clear", q010Clear);
        ObscuredPrefs.SetBool("q010_2Clear", q010_2Clear);
        ObscuredPrefs.SetBool("q011Clear", q011Clear);
        ObscuredPrefs.SetBool("q011_2Clear", q011_2Clear);
        ObscuredPrefs.SetBool("q012Clear", q012Clear);
        ObscuredPrefs.SetBool("q013Clear", q013Clear);
        ObscuredPrefs.SetBool("q014Clear", q014Clear);
        ObscuredPrefs.SetInt("mapSet01", mapSet01);
        ObscuredPrefs.SetBool("isTheft", npcTheft);
        ObscuredPrefs.SetBool("playerHouseLock", playerHouseLock);
        ObscuredPrefs.SetBool("isOutSleep", isOutSleep);

        for (int i = 0; i < deadNum.Length; i++)
        {
            ObscuredPrefs.SetInt("deadNum" + i, deadNum[i]);
        }
        SaveObject("suddenResultList", suddenResultList);
        SaveObject("PlayerStat", pData);
        // The dictionary is built fresh from the NPC list; Dictionary.Add throws if two NPCs share
        // an ID.
        NpcEvent = new Dictionary<int, bool>();
        for (int i = 0; i < NPcManager.Instance.npcList.Length; i++)
            NpcEvent.Add(NPcManager.Instance.npcList[i].npcState.ID, NPcManager.Instance.npcList[i].npcState.todayEvent);

        SaveObject("NpcEvent", NpcEvent);

        // The list is cleared and refilled in albaNpcs order, so LoadData can restore the entries
        // by index.
        AlbaNpcs.Clear();
        for (int i = 0; i < GameSystem.Instance.albaNpcs.Count; i++)
            AlbaNpcs.Add(GameSystem.Instance.albaNpcs[i].albaState);

        SaveObject("AlbaNpcs", AlbaNpcs);

        gameData = GameSystem.Instance.gameData;

        SaveObject("GameData", gameData);

        // Only slots up to the inventory's item count are written; later slot keys keep what they
        // held before.
        for (int i = 0; i < Inventory.Instance.items.Count; i++)
        {
            items[i] = Inventory.Instance.items[i].ID;
            ObscuredPrefs.SetInt("items" + i, items[i]);
        }

        SaveObject("items", items);

    }

    //재화 관리
    public void MoneyAdd(int value)
    {
        money += value;
        if (money < 0)
            money = 0;
        UImanager.Instance.inventory.SetMoneyText();
    }
    /// <summary>
    /// Clamps the same way: with money 100, MoneySubtract(150) leaves 0, not -50.
    /// </summary>
    public void MoneySubtract(int value)
    {
        money -= value;
        if (money < 0)
            money = 0;
        UImanager.Instance.inventory.SetMoneyText();
    }

    /// <summary>
    /// Serializes into a memory buffer and stores it as Base64, because ObscuredPrefs holds
    /// strings, not raw bytes.
    /// </summary>
    public static void SaveObject<T>(string name, T instance)
    {
        using (var memoryStream = new MemoryStream())
        {
            var binaryFormatter = new BinaryFormatter();
            binaryFormatter.Serialize(memoryStream, instance);            
            ObscuredPrefs.SetString(name, Convert.ToBase64String(memoryStream.ToArray()));
        }
    }

    /// <summary>
    /// A missing key returns new T(), which is why T must have a parameterless constructor; callers
    /// get an empty list, dictionary or default object instead of null. Stored data is deserialized
    /// through SaveDataBinder, which throws for types outside its list.
    /// </summary>
    public static T LoadObject<T>(string name) where T : new()
    {        
        if (!ObscuredPrefs.HasKey(name))
        {            
            return new T();
        }        
        var bytes = Convert.FromBase64String(ObscuredPrefs.GetString(name));
        using (var memoryStream = new MemoryStream(bytes))
        {
            var binaryFormatter = new BinaryFormatter();
            binaryFormatter.Binder = new SaveDataBinder();
            return (T)binaryFormatter.Deserialize(memoryStream);
        }
    }

    /// <summary>
    /// Scans the list in order and returns true at the first entry whose id matches.
    /// </summary>
    public bool isSuddenResult(int id)
    {
        for (int i = 0; i < suddenResultList.Count; i++)
        {
            if (suddenResultList[i].id == id)
            {
                return true;
            }
        }
        return false;
    }

    // Only lets saved data resolve to game types and plain collections/values.
    sealed class SaveDataBinder : SerializationBinder
    {
        /// <summary>
        /// Resolves the stored type name to a Type, then checks the innermost element type of any
        /// array. Types are allowed from the game's assembly and the ObscuredTypes assembly. From
        /// the core library only primitives, enums, string, decimal, DateTime and
        /// System.Collections.Generic types are allowed. Anything else throws.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            Type checkType = type;
            // Strips each array rank, so SuddenResultclass[] or int[][] is judged by
            // SuddenResultclass or int.
            while (checkType != null && checkType.IsArray)
                checkType = checkType.GetElementType();

            // A name that cannot be resolved gives null and is rejected with the delegate types.
            if (checkType == null || typeof(Delegate).IsAssignableFrom(checkType))
                throw new SerializationException("Type not allowed in save data: " + typeName);

            if (checkType.Assembly == typeof(DataManager).Assembly || checkType.Assembly == typeof(ObscuredInt).Assembly)
                return type;

            if (checkType.Assembly == typeof(object).Assembly &&
                (checkType.IsPrimitive || checkType.IsEnum || checkType == typeof(string) || checkType == typeof(decimal) ||
                 checkType == typeof(DateTime) || checkType.Namespace == "System.Collections.Generic"))
                return type;

            throw new SerializationException("Type not allowed in save data: " + typeName);
        }
    }
}
