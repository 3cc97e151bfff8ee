/*
 * Builds the title scene and the game scene entirely in code, creating each object with the name,
 * parent, tag, active state and components the game's scripts look up, and filling inspector
 * fields with the graphs from Dialogues. Register must run first: it hands both builders to
 * Engine, makes the graphs and registers the NPC talks as resources. BuildGame then creates the
 * systems, player, camera, weather, maps, timelines and UI in a fixed order, because creation
 * order is Awake order and later parts are handed objects made earlier. Small helpers at the end
 * make every object, and templates that are copied at runtime sit under an inactive Prefabs
 * object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.UI;
using Cinemachine;
using TAO.Dialogue;

namespace Example
{
    /// <summary>
    /// Does the Unity editor's part: builds scene 0 (the title) and scene 1 (the game) in code, with
    /// the objects, names, components and inspector fields the game's scripts look up, and registers
    /// the dialogue graphs in the Resources table. Nothing is drawn.
    /// Use: Engine.Reset(); Scenes.Register(); Engine.LoadScene(0 or 1); Engine.Frame() ...
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Scene numbers used with Engine.RegisterScene and Engine.LoadScene.
        /// </summary>
        public const int Title = 0;
        public const int Game = 1;

        /// <summary>
        /// Registers both scene builders and makes the dialogue graphs, registering the NPCs' ones
        /// under the paths NPcManager loads. Call it again after Engine.Reset (which clears the table).
        /// </summary>
        public static void Register()
        {
            // The builders are only registered here; they run when Engine loads a scene, and by
            // then Dialogues.Make below has filled the tables they read.
            Engine.RegisterScene(Title, BuildTitle);
            Engine.RegisterScene(Game, BuildGame);
            // Runs on every Register call, so after a reset every graph and the Assets holder are
            // made again.
            Dialogues.Make();
            foreach (KeyValuePair<string, DialogueGraph> entry in Dialogues.NpcResources)
                Engine.RegisterResource(entry.Key, entry.Value);
        }

        // ================================================================ scene 0

        public static void BuildTitle()
        {
            Make("EventSystem").AddComponent<EventSystem>();
            BuildBGM();
            Make("AdsManager").AddComponent<AdsManager>();

            GameObject menu = Make("StartSceneMenu");
            menu.AddComponent<Canvas>();
            menu.AddComponent<StartSceneMenu>();
            Transform m = menu.transform;
            // The children of StartSceneMenu are created active, under the names given here.
            Picture("img_title", m);
            Label("txt_version", m);
            Press("btn_tabStart", m, "TAB TO START");
            // fingerArrow at x -160 is level with btn_new at y -60; btn_continue sits 70 units
            // lower.
            Press("btn_new", m, "새로 하기").transform.localPosition = new Vector3(0, -60, 0);
            Press("btn_continue", m, "이어 하기").transform.localPosition = new Vector3(0, -130, 0);
            Picture("fingerArrow", m).transform.localPosition = new Vector3(-160, -60, 0);
            Picture("darkBG", m);
            GameObject popup = Picture("popup", m).gameObject;
            Label("txt_popup", popup.transform);
            Press("Button", popup.transform, "확인");
            GameObject popupNewGame = Picture("popup_newGame", m).gameObject;
            Label("Text", popupNewGame.transform, "저장된 게임이 있습니다.\n처음부터 새로 시작할까요?");
            Press("btn_yes", popupNewGame.transform, "예");
            Press("btn_no", popupNewGame.transform, "아니오");
            GameObject load = Picture("load", m).gameObject;
            Label("Text", load.transform, "로딩 중...");

            Make("ChangeScene").AddComponent<ChangeScene>();
        }

        /// <summary>The persistent sound holder (in both scenes; a second copy removes itself).</summary>
        static void BuildBGM()
        {
            GameObject go = Make("BGMmanager");
            BGMmanager bgm = go.AddComponent<BGMmanager>();
            // Only back and back2 get clips below; EffectSound and MoveSound are left without a
            // clip.
            AudioSource back = Make("BackGroundSound", go.transform).AddComponent<AudioSource>();
            AudioSource back2 = Make("BackSound2", go.transform).AddComponent<AudioSource>();
            Make("EffectSound", go.transform).AddComponent<AudioSource>();
            Make("MoveSound", go.transform).AddComponent<AudioSource>();
            // eSound order: walk, buy, eat; eBGM order: basic, dead.
            bgm.soundList = new List<AudioClip> { Clip("walk", 0.4f), Clip("buy", 0.5f), Clip("eat", 0.8f) };
            // The list order must match eBGM, and back2.clip below reads bgmList[(int)eBGM.basic],
            // so bgmList has to be set first.
            bgm.bgmList = new List<AudioClip> { Clip("basic", 120f), Clip("dead", 60f) };
            // Clip length in samples is seconds times 44100; 90 s gives 3,969,000 samples.
            back.clip = Clip("mainTheme", 90f);
            back2.clip = bgm.bgmList[(int)eBGM.basic];
            back2.volume = 0.2f;
        }

        // ================================================================ scene 1

        public static void BuildGame()
        {
            Make("EventSystem").AddComponent<EventSystem>();
            BuildBGM();
            Make("AdsManager").AddComponent<AdsManager>();

            // Creation order is Awake order: the clock, the job NPCs and the save come first.
            GameObject systemObj = Make("GameSystem");
            // Kept so that the job NPCs can be added to its albaNpcs list below.
            GameSystem system = systemObj.AddComponent<GameSystem>();
            systemObj.AddComponent<DataLoad>();

            GameObject albaRoot = Make("AlbaNPC");
            // The loop index is the AlbaName value: each NPC is named after its member, takes its
            // job's tables from Dialogues at the same index, and is added to albaNpcs in that
            // order, so position i holds job i only if the list starts empty.
            for (int i = 0; i < Dialogues.AlbaBoss.Length; i++)
            {
                AlbaNPC npc = Make(((AlbaName)i).ToString(), albaRoot.transform).AddComponent<AlbaNPC>();
                npc.albaState.albaName = (AlbaName)i;
                npc.acceptDialogue = Dialogues.AlbaAccept[i];
                npc.endDialogue = Dialogues.AlbaEnd[i];
                npc.notActive = Dialogues.AlbaNotActive[i];
                // GameSystem.albaNpcs is indexed by AlbaName value.
                system.albaNpcs.Add(npc);
            }

            GameObject dataObj = Make("DataManager");
            dataObj.AddComponent<DataManager>();
            dataObj.AddComponent<ItemDataBase>();

            Make("AlbaDataBase").AddComponent<AlbaDataBase>();

            PlayerManager player = Make("PlayerManager").AddComponent<PlayerManager>();
            // Only the Graph member of each ending talk field is set here.
            player.Dia_starvation.Graph = Dialogues.Starvation;
            player.Dia_dehydration.Graph = Dialogues.Dehydration;
            player.Dia_fatigue.Graph = Dialogues.Fatigue;
            player.Dia_Suicide.Graph = Dialogues.Suicide;
            player.Dia_drinking.Graph = Dialogues.Drinking;

            GameObject npcObj = Make("NPcManager");
            NPcManager npcs = npcObj.AddComponent<NPcManager>();
            NpcDialogList quests = npcObj.AddComponent<NpcDialogList>();
            npcs.theftOver = Dialogues.TheftOver;
            npcs.notTheft = Dialogues.NotTheft;
            // Each Quests key is the name of a public NpcDialogList field. Type.GetField returns
            // null when no public field has that name, and SetValue on that null throws, so a
            // mistyped key stops the build.
            foreach (KeyValuePair<string, DialogueGraph> quest in Dialogues.Quests)
                typeof(NpcDialogList).GetField(quest.Key).SetValue(quests, quest.Value);

            GameObject suddenObj = Make("SuddenEvent");
            SuddenEvent sudden = suddenObj.AddComponent<SuddenEvent>();
            suddenObj.AddComponent<SuddenEvent_Get>();

            // A MethodCaller inside the scene, separate from Dialogues.CallerPrefab on the
            // persistent Assets holder.
            Make("MethodCaller").AddComponent<MethodCaller>();
            Make("TimelineCaller").AddComponent<TimelineCaller>();
            Make("AccountManger").AddComponent<AccountManger>();

            BuildPlayer();

            GameObject vcamObj = Make("CM vcam1");
            CinemachineVirtualCamera vcam = vcamObj.AddComponent<CinemachineVirtualCamera>();
            // The camera and its confiner are handed to MapManager once BuildMaps returns it.
            CinemachineConfiner confiner = vcamObj.AddComponent<CinemachineConfiner>();

            BuildWeather();

            // Created before BuildMaps, which fills its light lists, and before BuildUI, which
            // gives it the night image.
            DayNight dayNight = Make("DayNight").AddComponent<DayNight>();

            MapManager maps = BuildMaps(dayNight);
            maps.VCam = vcam;
            maps.VCamConfiner = confiner;
            maps.closedMap = Dialogues.ClosedMap;

            BuildTimelines();

            // An inactive holder: the slot, item, shop item, sudden button and dialogue interface
            // templates are made under it, so the templates themselves stay inactive.
            GameObject prefabs = Make("Prefabs", null, false);
            BuildUI(prefabs.transform, sudden, dayNight);
        }

        static void BuildPlayer()
        {
            // The player starts at y -0.77, the same height Sprite2D and Gate give every map
            // object.
            GameObject go = Make("Player");
            go.tag = "Player";
            go.transform.position = new Vector3(2.192f, -0.77f, -1f);
            go.AddComponent<SpriteRenderer>();
            Animator anim = go.AddComponent<Animator>();
            // Layer order: the base layer, then the fall-down layer and the two sofa timeline
            // layers.
            anim.layerNames = new List<string> { "Base Layer", "AnimFallDown", "TimelineSofaSleep", "TimelineSofaWakeUp" };
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(0.5f, 1f);
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<PlayerMovement>();
            go.AddComponent<IngameDialogue>();
            // the interaction prompts over the head
            foreach (string prompt in new string[] { "interactionDefault", "interactionDoor", "interactionSudden" })
                Make(prompt, go.transform, false).AddComponent<SpriteRenderer>();
        }

        static void BuildWeather()
        {
            GameObject root = Make("WeatherParticle");
            Particles("Rain2D", root.transform, "rain0", "rain1");
            Particles("Snow2D", root.transform, "snow0", "snow1");
            Particles("Clouds2D", root.transform, "clouds");
            WeatherManager weather = Make("WeatherManager").AddComponent<WeatherManager>();
            weather.RainSound = Clip("rain", 30f);
        }

        /// <summary>
        /// Each name in systems becomes a child with a ParticleSystem and its renderer; Rain2D, for
        /// example, gets rain0 and rain1.
        /// </summary>
        static void Particles(string name, Transform parent, params string[] systems)
        {
            GameObject go = Make(name, parent);
            foreach (string system in systems)
            {
                GameObject p = Make(system, go.transform);
                p.AddComponent<ParticleSystem>();
                p.AddComponent<ParticleSystemRenderer>();
            }
        }

        // ---------------------------------------------------------------- maps

        /// <summary>
        /// Maps 0 to 11 under MapManager, child i being map i: 0 street, 1 the player's room,
        /// 2 academy, 3 pub, 4 grocery, 5 church, 6 convenience store, 7 pawn shop, 8 gambling house
        /// (2 to 8 are interiors with content), 9 alley, 10 dream, 11 park.
        /// </summary>
        static MapManager BuildMaps(DayNight dayNight)
        {
            GameObject root = Make("MapManager");
            MapManager manager = root.AddComponent<MapManager>();
            Transform r = root.transform;
            // Two shared arrays: none for objects open every day, sunday for those closed on
            // Sunday.
            Week[] none = new Week[0];
            Week[] sunday = new Week[] { Week.SUN };

            // 0 street
            GameObject street = Map(r, 0, "거리", false, -8f, 24f, 3f);
            // The street spans x -8 to 24 with camera size 3 and is open at all hours. Its doors
            // lead to maps 1 to 8, 10 and 11; the alley is reached through the gate at x 23.5,
            // just inside the right edge.
            AllDay(street);
            Door(street, "door_home", 0f, 1);
            Door(street, "door_academy", -6f, 2);
            Door(street, "door_pub", -4f, 3);
            Door(street, "door_grocery", -2f, 4);
            Door(street, "door_church", 2f, 5);
            Door(street, "door_convenience", 4f, 6);
            Door(street, "door_pawnshop", 6f, 7);
            Door(street, "door_gamble", 10f, 8);
            Door(street, "door_dream", 14f, 10);
            Door(street, "door_park", 18f, 11);
            // NPC 3 is present from 8 to 20 on every day.
            GameObject jigger = Npc(street, "npc_3", 8f, 3);
            Hours(jigger, 8, 20, none);
            // NPC 5's trigger box is widened to 0.6 by 1.
            Npc(street, "npc_5", 1f, 5).GetComponent<BoxCollider2D>().size = new Vector2(0.6f, 1f);
            Gate(street, "gate_alley", 23.5f, 9);
            GameObject passerby = Thing(street, "passerby", 16f, "interactionNPC");
            passerby.AddComponent<ObjectState_People>();
            Talks(passerby, new DialogueGraph[] { Dialogues.Passerby[0] }, Dialogues.Passerby[1], Dialogues.Passerby[2]);
            GameObject cat = Make("cat", street.transform);
            cat.transform.position = new Vector3(-3f, -0.9f, 0f);
            cat.AddComponent<SpriteRenderer>();
            // The cat patrols between x -5 and 5 with speed 0.5.
            movePatrol patrol = cat.AddComponent<movePatrol>();
            patrol.moveSpeedX = 0.5f;
            patrol.limitLeftX = -5f;
            patrol.limitRightX = 5f;
            // The stall's hours run from 18 to 2, past midnight; the fruit stand below is open
            // from 8 to 18 and closed on Sunday.
            Hours(Sprite2D("nightStall", street.transform, 12f), 18, 2, none);
            // an item on the floor by the stall: interact uses it at once
            Thing(street, "floorItem", 12f, "interactionItem");
            Hours(Sprite2D("fruitStand", street.transform, -1f), 8, 18, sunday);
            GameObject lights = Make("streetLights", street.transform);
            // Three lamps at x -6, 2 and 10, spaced 8 apart, under one parent whose transform is
            // the only entry of changeList.
            for (int i = 0; i < 3; i++)
                Sprite2D("lamp" + i, lights.transform, -6f + i * 8f);
            dayNight.changeList = new Transform[] { lights.transform };
            dayNight.neonDarkList = new SpriteRenderer[] {
                Sprite2D("neon_pub", street.transform, -4f).GetComponent<SpriteRenderer>(),
                Sprite2D("neon_gamble", street.transform, 10f).GetComponent<SpriteRenderer>() };

            // 1 the player's room
            GameObject room = Map(r, 1, "낡은 원룸", false, -3f, 6f, 1.5f);
            // The room is tagged MapRoom. Its four objects receive ObjectDialog through Talks
            // before MapSetting01 collects them, which is why the GetComponent calls below find
            // them.
            room.tag = "MapRoom";
            AllDay(room);
            GameObject bed = Thing(room, "bed", -2f, "interactionObj");
            bed.AddComponent<ObjectState>();
            Talks(bed, new DialogueGraph[0], Dialogues.Bed);
            GameObject sofa = Thing(room, "sofa", -0.5f, "interactionObj");
            sofa.AddComponent<ObjectState_Sofa>();
            Talks(sofa, new DialogueGraph[] { Dialogues.SofaFirst }, Dialogues.SofaRest, Dialogues.SofaNap);
            GameObject box = Thing(room, "mailbox", 0.8f, "interactionObj");
            box.AddComponent<ObjectState_5_001>();
            Talks(box, new DialogueGraph[0], Dialogues.BoxRent, Dialogues.BoxLocked);
            GameObject door = Thing(room, "door", 5f, "interactionDoor");
            ObjectState_door doorState = door.AddComponent<ObjectState_door>();
            Talks(door, new DialogueGraph[] { Dialogues.DoorFirst }, Dialogues.DoorOut);
            GameObject doorSprite = Make("doorSprite", door.transform);
            doorSprite.AddComponent<SpriteRenderer>();
            doorSprite.AddComponent<Animator>();
            // doorOpened is created inactive and given the door's state; Dialogues.DoorFirst finds
            // it at MapManager/Map_01/door/doorOpened and activates it.
            Make("doorOpened", door.transform, false).AddComponent<OpenDoor>().door = doorState;
            MapSetting01 setting = room.AddComponent<MapSetting01>();
            setting.changeObjects = new ObjectDialog[] {
                bed.GetComponent<ObjectDialog>(), sofa.GetComponent<ObjectDialog>(), box.GetComponent<ObjectDialog>(), door.GetComponent<ObjectDialog>() };

            // 2 to 8 interiors: the owner talks on entering (NpcIDdata) or the entrance talk shows.
            Interior(r, 2, "물약 학원", 9, 18, sunday, 10);
            Interior(r, 3, "호프집", 17, 2, none, 9);
            Interior(r, 4, "식료품점", 8, 20, none, 11);
            Interior(r, 5, "교회", 7, 20, none, 12);
            // The convenience store has hours 0 to 0 and no owner, then is marked all day. Maps 6
            // and 7 show their entrance talks instead of an owner's talk.
            GameObject convenience = Interior(r, 6, "편의점", 0, 0, none, -1);
            AllDay(convenience);
            Interior(r, 7, "전당포", 10, 19, sunday, -1);
            Interior(r, 8, "게임장", 12, 24, none, 16);

            // 9 alley
            GameObject alley = Map(r, 9, "뒷골목", false, 16f, 32f, 3f);
            AllDay(alley);
            // The alley gate at x 16.5, just inside its left edge at 16, leads back to the street.
            Gate(alley, "gate_street", 16.5f, 0);
            Npc(alley, "npc_4", 26f, 4);
            GameObject shadow = Thing(alley, "shadow", 20f, "interactionObj");
            shadow.AddComponent<ObjectState>();
            Talks(shadow, new DialogueGraph[0], Dialogues.Shadow);

            // 10 dream
            GameObject dream = Map(r, 10, "꿈속", false, -3f, 20f, 3f);
            AllDay(dream);
            Door(dream, "door_out", 14f, 0);

            // 11 park (where an outside sleep wakes up)
            GameObject park = Map(r, 11, "공원", false, 0f, 20f, 3f);
            AllDay(park);
            Door(park, "door_out", 2f, 0);
            GameObject bench = Thing(park, "bench", 10.75f, "interactionObj");
            bench.AddComponent<ObjectState>();
            Talks(bench, new DialogueGraph[0], Dialogues.Bench);

            return manager;
        }

        /// <summary>
        /// Names are Map_ plus two digits, such as Map_01, and the maps are created in number
        /// order, so child index equals map number. The collider is a rectangle from left to right
        /// in x and from -3 to 3 in y; for the street that is -8 to 24.
        /// </summary>
        static GameObject Map(Transform parent, int number, string title, bool content, float left, float right, float cameraSize)
        {
            GameObject map = Make("Map_" + number.ToString("00"), parent);
            MapData data = map.AddComponent<MapData>();
            data.mapNumber = number;
            data.mapName = title;
            data.isHaveContent = content;
            data.cameraSize = cameraSize;
            PolygonCollider2D shape = map.AddComponent<PolygonCollider2D>();
            shape.points = new Vector2[] { new Vector2(left, -3f), new Vector2(right, -3f), new Vector2(right, 3f), new Vector2(left, 3f) };
            return map;
        }

        static void AllDay(GameObject map)
        {
            map.GetComponent<MapData>().isAllDay = true;
        }

        /// <summary>
        /// Every interior shares bounds -3 to 6 and camera size 1.5 and is marked as having
        /// content. Its entrance and exit talks come from Dialogues' tables, filled by MakeMaps,
        /// and a null slot is stored as null.
        /// </summary>
        static GameObject Interior(Transform parent, int number, string title, float open, float close, Week[] closedDays, int ownerId)
        {
            GameObject map = Map(parent, number, title, true, -3f, 6f, 1.5f);
            MapData data = map.GetComponent<MapData>();
            data.openTime = open;
            data.closedTime = close;
            data.closedDay = closedDays;
            data.entranceDialog = Dialogues.MapEntrance[number];
            data.exitDialog = Dialogues.MapExit[number];
            if (ownerId >= 0)
                map.AddComponent<NpcIDdata>().id = ownerId;
            return map;
        }

        /// <summary>A thing to interact with: a sprite with a trigger box, on the floor at x.</summary>
        static GameObject Thing(GameObject map, string name, float x, string tag)
        {
            // The tag names the kind of interaction, such as interactionDoor, interactionNPC or
            // interactionObj.
            GameObject go = Sprite2D(name, map.transform, x);
            go.tag = tag;
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            return go;
        }

        /// <summary>
        /// Sets the world position, so x is a world coordinate whatever the parent; y is always
        /// -0.77.
        /// </summary>
        static GameObject Sprite2D(string name, Transform parent, float x)
        {
            GameObject go = Make(name, parent);
            go.transform.position = new Vector3(x, -0.77f, 0f);
            go.AddComponent<SpriteRenderer>();
            return go;
        }

        /// <summary>
        /// first goes to dialogueGraph and the params list to dialogueDefault; objects with no
        /// first talk pass an empty array, never null.
        /// </summary>
        static ObjectDialog Talks(GameObject go, DialogueGraph[] first, params DialogueGraph[] defaults)
        {
            ObjectDialog talk = go.AddComponent<ObjectDialog>();
            talk.dialogueGraph = first;
            talk.dialogueDefault = defaults;
            return talk;
        }

        /// <summary>A door: interacting goes to map next.</summary>
        static GameObject Door(GameObject map, string name, float x, int next)
        {
            // The destination talk is DoorTo[next]; next 3, for example, uses door_to3, which
            // changes to map 3.
            GameObject door = Thing(map, name, x, "interactionDoor");
            door.AddComponent<ObjectState>();
            Talks(door, new DialogueGraph[0], Dialogues.DoorTo[next]);
            return door;
        }

        /// <summary>
        /// A Thing with the NPC tag plus an NpcIDdata that holds the NPC id.
        /// </summary>
        static GameObject Npc(GameObject map, string name, float x, int id)
        {
            GameObject npc = Thing(map, name, x, "interactionNPC");
            npc.AddComponent<NpcIDdata>().id = id;
            return npc;
        }

        /// <summary>A map edge: touching it goes to map next.</summary>
        static GameObject Gate(GameObject map, string name, float x, int next)
        {
            // Has no sprite, only a 0.5 by 3 trigger box and a MapGate that holds the target map
            // number.
            GameObject gate = Make(name, map.transform);
            gate.transform.position = new Vector3(x, -0.77f, 0f);
            BoxCollider2D box = gate.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = new Vector2(0.5f, 3f);
            gate.AddComponent<MapGate>().nextMapNum = next;
            return gate;
        }

        /// <summary>
        /// Adds an ActivatedTime with the on and off hours and the closed days.
        /// </summary>
        static void Hours(GameObject go, int on, int off, Week[] closedDays)
        {
            ActivatedTime time = go.AddComponent<ActivatedTime>();
            time.activeOnTime = on;
            time.activeOffTime = off;
            time.closedDay = closedDays;
        }

        // ---------------------------------------------------------------- timelines

        /// <summary>
        /// TimelineManager's directors, child i being timeline i (all inactive until played):
        /// 0 the opening (a walk, then a talk), 1 a run, 2 a turn, 3 the first money, 4 rent paid,
        /// 5 and 6 sofa sleep and wake-up, 7 rent unpaid, 8 sleep (its clip starts GameSystem's sleep,
        /// which stops it), 9 the Q006 check; each but 8 has a talk. A talk clip (ShowDialog) pauses its director until the talk resumes it;
        /// every timeline ends with a StopTimeline signal.
        /// </summary>
        static void BuildTimelines()
        {
            // Builds ten directors whose clips are timed events instead of tracks; each talk
            // timeline turns its talk object on, then fires a StopTimeline signal and ends.
            GameObject root = Make("TimelineManager");
            root.AddComponent<TimelineManager>();
            for (int i = 0; i < 10; i++)
            {
                // Named Timeline_000 to Timeline_009, created in order so child index equals
                // timeline number, and inactive.
                GameObject go = Make("Timeline_" + i.ToString("000"), root.transform, false);
                // The stopped handler turns off every direct child, so no clip object stays on
                // after a stop.
                PlayableDirector director = go.AddComponent<PlayableDirector>();
                // as an activation track leaves its objects when the timeline stops
                director.stopped += d => { foreach (Transform child in d.transform) child.gameObject.SetActive(false); };
                // Timeline 8 has no talk and no stop signal: StartSleep is called at 0.1 s, and
                // Hold extrapolation keeps the director on its last frame after 60 s.
                if (i == 8)
                {
                    director.duration = 60;
                    director.extrapolationMode = DirectorWrapMode.Hold;
                    // Written as Graphs.Method because this file does not import Graphs
                    // statically.
                    UnityAction sleep = Graphs.Method(m => m.StartSleep());
                    director.AddClipEvent(0.1, () => sleep());
                    continue;
                }
                // All talk timings follow from this value: the talk is on from talkAt to talkAt +
                // 0.4, stop fires at + 0.5, and the duration is + 0.6. For timeline 3 that gives
                // 0.2 to 0.6, stop at 0.7 and a length of 0.8.
                double talkAt = 0.2;
                if (i == 0)
                {
                    // walks to x 3 in 0.5 s
                    PlayerTimlineAnimation walk = PlayerClip(go, "Walk", eANIM.Move);
                    walk.moveToX = 3f;
                    walk.moveTime = 0.5f;
                    Activation(director, walk.gameObject, 0.0, 0.6);
                    // The talk waits for the walk, which is on from 0 to 0.6: the talk runs 0.7 to
                    // 1.1, stop fires at 1.2 and the length is 1.3.
                    talkAt = 0.7;
                }
                else if (i == 1)
                {
                    // runs to x 0 at SPD, the director paused until there
                    PlayerTimlineAnimation run = PlayerClip(go, "Run", eANIM.MoveRange);
                    run.moveToX = 0f;
                    Activation(director, run.gameObject, 0.0, 0.1);
                }
                else if (i == 2)
                {
                    PlayerTimlineAnimation flip = PlayerClip(go, "Flip", eANIM.Flip);
                    flip.isLeft = true;
                    Activation(director, flip.gameObject, 0.0, 0.1);
                }
                else if (i == 5 || i == 6)
                {
                    PlayerTimlineAnimation sofa = PlayerClip(go, "Sofa", i == 5 ? eANIM.sofaSleep : eANIM.sofaWakeUp);
                    Activation(director, sofa.gameObject, 0.0, 0.1);
                }
                // Every timeline except 8 gets a talk object, even those without a player clip; it
                // reads TimelineTalk[i], which Dialogues fills for every index but 8.
                ShowDialog talk = Make("Dialog", go.transform, false).AddComponent<ShowDialog>();
                talk.dialogueGraph = new DialogueGraph[] { Dialogues.TimelineTalk[i] };
                Activation(director, talk.gameObject, talkAt, talkAt + 0.4);
                UnityAction stop = Graphs.Timeline(t => t.StopTimeline());
                // The stop event falls after the talk turns off and before the duration ends, so
                // StopTimeline runs before the director reaches its end.
                director.AddClipEvent(talkAt + 0.5, () => stop());
                director.duration = talkAt + 0.6;
            }
        }

        /// <summary>
        /// Created inactive under the timeline; its activation events switch it on and off.
        /// </summary>
        static PlayerTimlineAnimation PlayerClip(GameObject timeline, string name, eANIM anim)
        {
            PlayerTimlineAnimation clip = Make(name, timeline.transform, false).AddComponent<PlayerTimlineAnimation>();
            clip.eAnim = anim;
            return clip;
        }

        /// <summary>
        /// Works like an activation track: one event turns the object on at from and another turns
        /// it off at to; the object starts inactive.
        /// </summary>
        static void Activation(PlayableDirector director, GameObject go, double from, double to)
        {
            director.AddClipEvent(from, () => go.SetActive(true));
            director.AddClipEvent(to, () => go.SetActive(false));
        }

        // ---------------------------------------------------------------- UI

        static readonly string[] StatKeys = { "hunger", "thirsty", "fatigue", "stress", "temp", "hurt", "alchol" };

        /// <summary>
        /// UImanager, SuddenEvent and DayNight are all made earlier in BuildGame, so the UI
        /// builders can fill their fields directly.
        /// </summary>
        static void BuildUI(Transform prefabs, SuddenEvent sudden, DayNight dayNight)
        {
            GameObject canvas = Make("Canvas");
            canvas.AddComponent<Canvas>();
            // UImanager first: its Awake hides the ending images before they wake.
            UImanager ui = canvas.AddComponent<UImanager>();
            ui.test = eSHOP.GeneralStore;
            Transform c = canvas.transform;

            // Top: fades, the HUD clock, messages
            Transform top = Make("Top", c).transform;
            // The fade image starts inactive and opaque black.
            Picture("img_fade", top, false).color = new Color(0f, 0f, 0f, 1f);
            Picture("img_sleep", top, false);
            Image night = Picture("img_dayNight", top);
            dayNight.nightSprite = night;
            ui.dayText = Label("txt_day", top);
            ui.TimerText = Label("txt_time", top);
            // the message line; its Text is on itself, as UImanager reads it while it is hidden
            Label("txt_quest", top);

            // The call order below sets the order of Canvas's children.
            BuildInGame(c, ui);
            BuildInventory(c, prefabs);
            BuildShop(c, prefabs);
            BuildSudden(c, prefabs, sudden);
            BuildDialog(c, prefabs);
            BuildEnding(c);
            BuildStateView(c, ui);
            BuildBackMenu(c);
            BuildAlba(c);
        }

        /// <summary>
        /// The HUD under inGame: the imprisonment ending, the bag, shop and ad buttons, the stat
        /// badges, and the move, interact and state buttons.
        /// </summary>
        static void BuildInGame(Transform c, UImanager ui)
        {
            Transform inGame = Make("inGame", c).transform;
            GameObject prison = Picture("imprisonment", inGame, false).gameObject;
            EndingSetText prisonText = prison.AddComponent<EndingSetText>();
            prisonText.endingText = "감옥에 갇혔다...\n가진 돈을 모두 빼앗겼다.";
            Label("txt_Day", prison.transform);
            Label("txt_Dead", prison.transform);

            Press("btn_inven", inGame, "가방");
            Press("btn_shop", inGame, "상점");
            Press("btn_noAds", inGame, "광고 제거");
            Label("Text", Picture("txt_seasonHelper", inGame).transform);
            Label("mapTitle", inGame);
            GameObject reward = Picture("txt_reward", inGame).gameObject;
            Label("txt_alba", reward.transform);
            Label("txt_time", reward.transform);
            Label("txt_reward", reward.transform);
            Label("Text", Picture("tuto_interaction", inGame, false).transform, "버튼을 눌러 상호작용 하세요");

            Transform mainState = Make("MainState", inGame).transform;
            // One badge per StatKeys entry, each with a child Image; the stat view uses the same
            // keys in the same order.
            foreach (string key in StatKeys)
            {
                Image badge = Picture(key, mainState);
                Picture("Image", badge.transform);
            }

            // movement and interaction buttons, wired as the editor does (SetWay with an int argument)
            ButtonExtension left = Picture("btn_left", inGame).gameObject.AddComponent<ButtonExtension>();
            // Pressing calls SetWay with the direction as an int, and releasing either button sets
            // idle; PlayerMovement.Instance is read when the button fires, not when it is built.
            left.onButtonDown.AddListener(() => PlayerMovement.Instance.SetWay((int)playerDirection.left));
            left.onButtonUp.AddListener(() => PlayerMovement.Instance.SetWay((int)playerDirection.idle));
            ButtonExtension right = Picture("btn_right", inGame).gameObject.AddComponent<ButtonExtension>();
            right.onButtonDown.AddListener(() => PlayerMovement.Instance.SetWay((int)playerDirection.right));
            right.onButtonUp.AddListener(() => PlayerMovement.Instance.SetWay((int)playerDirection.idle));
            Press("btn_interaction", inGame, "상호작용", () => IngameDialogue.Instance.PlayerInput());
            Press("btn_state", inGame, "상태", () => ui.StateViewOnOff(true));
        }

        static void BuildInventory(Transform c, Transform prefabs)
        {
            GameObject go = Make("inventory", c);
            go.AddComponent<Canvas>();
            Inventory inventory = go.AddComponent<Inventory>();
            go.AddComponent<InventoryTooltip>();
            Make("slotPanel", go.transform);
            Press("btn_close", go.transform, "닫기");
            Label("txt_money", go.transform);
            Transform tooltip = Picture("tooltip", go.transform).transform;
            Press("btn_use", tooltip, "사용");
            Press("btn_destroy", tooltip, "버리기");
            Press("btn_sell", tooltip, "팔기");
            Picture("img_icon", tooltip);
            Label("txt_title", tooltip);
            Label("txt_category", tooltip);
            Label("txt_desc", tooltip);
            Label("txt_sellCost", tooltip);

            // The Slot and Item templates sit under Prefabs and are handed to the inventory;
            // Item's amount label starts at 1.
            GameObject slot = Picture("Slot", prefabs).gameObject;
            slot.AddComponent<Slot>();
            inventory.inventorySlot = slot;
            GameObject item = Picture("Item", prefabs).gameObject;
            item.AddComponent<InventoryItem>();
            Label("amount", item.transform, "1");
            inventory.inventoryItem = item;
        }

        static void BuildShop(Transform c, Transform prefabs)
        {
            GameObject go = Make("shop", c);
            go.AddComponent<Canvas>();
            Shop shop = go.AddComponent<Shop>();
            go.AddComponent<ShopTooltip>();
            Make("slotPanel", go.transform);
            Transform tooltip = Picture("tooltip", go.transform).transform;
            Picture("img_icon", tooltip);
            Label("txt_title", tooltip);
            Label("txt_category", tooltip);
            Label("txt_desc", tooltip);
            Label("txt_buyCost", tooltip);
            Press("btn_buy", tooltip, "구매");
            Label("Text", Picture("popupNotEnoughMoney", tooltip).transform, "돈이 부족합니다.");

            GameObject item = Picture("ShopItem", prefabs).gameObject;
            item.AddComponent<ShopItem>();
            shop.shopItem = item;
        }

        static void BuildSudden(Transform c, Transform prefabs, SuddenEvent sudden)
        {
            GameObject go = Make("SuddenEvent", c);
            go.AddComponent<Canvas>();
            Transform choice = Picture("ChoiceImg", go.transform).transform;
            Label("txt_Quest", Picture("Leftpanel", choice).transform);
            Make("ButtonPanel", Picture("Rightpanel", choice).transform).AddComponent<VerticalLayoutGroup>();
            Transform result = Picture("ResultImg", go.transform).transform;
            Press("Btn_Exit", result, "나가기", () => SuddenEvent.Instance.SuddenExit());
            Label("SuddenReuslt", Picture("Rightpanel", result).transform);
            Label("txt_Quest", Picture("Leftpanel", result).transform);

            // Passing string.Empty still adds a Text child, because only a null label skips it.
            GameObject button = Press("SuddenButton", prefabs, string.Empty).gameObject;
            button.AddComponent<SuddenButton>();
            sudden.questBtn = button;
        }

        /// <summary>
        /// The dialogue canvas and its panel with the interface set: the chat, choice and portrait
        /// prefabs the panel copies under itself ("DefaultChatInterface(Clone)" and so on).
        /// </summary>
        static void BuildDialog(Transform c, Transform prefabs)
        {
            GameObject dialog = Make("Dialog", c);
            dialog.AddComponent<Canvas>();
            GameObject panelObj = Make("DialoguePanel", dialog.transform);
            TAO.Dialogue.DialoguePanel panel = panelObj.AddComponent<TAO.Dialogue.DialoguePanel>();

            // The interface set is a ScriptableObject created at runtime and given a name; its
            // chat, choice and portrait templates sit under Prefabs.
            DialogueInterfaceSet set = ScriptableObject.CreateInstance<DialogueInterfaceSet>();
            set.name = "DefaultInterfaceSet";

            GameObject chat = Picture("DefaultChatInterface", prefabs).gameObject;
            Label("txt_name", Picture("img_leftNamebg", chat.transform).transform);
            Label("txt_name", Picture("img_rightNamebg", chat.transform).transform);
            Label("txt_dialog", chat.transform);
            set.chatInterface = chat.AddComponent<ChatInterface>();

            GameObject choiceButton = Press("ChoiceButton", prefabs, string.Empty).gameObject;
            choiceButton.AddComponent<ActionBindButton>();
            GameObject choice = Make("DefaultChoiceInterface", prefabs);
            Make("layout", choice.transform).AddComponent<VerticalLayoutGroup>();
            set.choiceInterface = choice.AddComponent<ChoiceInterface>();
            set.choiceInterface.interfaceButtonPrefab = choiceButton;

            GameObject portrait = Make("DefaultPortraitInterface", prefabs);
            PortraitInterface portraits = portrait.AddComponent<PortraitInterface>();
            // Two portrait elements, Left then Right, each with Images/Portrait, added to
            // portraitElements in that order.
            foreach (string side in new string[] { "Left", "Right" })
            {
                GameObject element = Make(side, portrait.transform);
                Picture("Portrait", Picture("Images", element.transform).transform);
                portraits.portraitElements.Add(element.AddComponent<PortraitElement>());
            }
            set.portraitInterface = portraits;

            panel.interfaceSet = set;
        }

        static void BuildEnding(Transform c)
        {
            GameObject go = Make("Ending", c);
            go.AddComponent<Canvas>();
            Label("Tab", go.transform, "화면을 터치하세요");
            // One image for each DeadState member except none, named after the member, so the
            // names follow the enum.
            foreach (DeadState dead in Enum.GetValues(typeof(DeadState)))
            {
                if (dead == DeadState.none)
                    continue;
                GameObject image = Picture(dead.ToString(), go.transform).gameObject;
                // text is declared inside the loop, so each button's lambda calls Clikc on its own
                // image's EndingSetText.
                EndingSetText text = image.AddComponent<EndingSetText>();
                text.endingText = EndingText(dead);
                Label("txt_Day", image.transform);
                Label("txt_Dead", image.transform);
                // a touch anywhere on the ending goes on (first the whole text, then the title)
                image.AddComponent<Button>().onClick.AddListener(() => text.Clikc());
            }
        }

        /// <summary>
        /// A member with no case falls back to its own name as the text.
        /// </summary>
        static string EndingText(DeadState dead)
        {
            switch (dead)
            {
                case DeadState.starvation: return "굶주림 끝에 쓰러졌다.\n낯선 행성에서의 삶이 끝났다.";
                case DeadState.dehydration: return "목이 말라 쓰러졌다.\n물 한 모금이 그리웠다.";
                case DeadState.fatigue: return "너무 지쳐 다시는 일어나지 못했다.";
                case DeadState.Suicide: return "괴로움을 견디지 못했다.";
                case DeadState.heatstroke: return "뜨거운 열기에 쓰러졌다.";
                case DeadState.frozen: return "차가운 거리에서 얼어붙었다.";
                case DeadState.drinking: return "술에 취해 깨어나지 못했다.";
                case DeadState.shock: return "상처가 너무 깊었다.";
                case DeadState.Get_shot: return "총성이 울렸다.";
                case DeadState.Puppy: return "들개 무리에게 둘러싸였다.";
                case DeadState.burglarKill: return "강도를 만났다.";
                case DeadState.assaultRobbery: return "골목에서 습격을 당했다.";
                case DeadState.Specimen: return "연구소에 붙잡혀 표본이 되었다.";
                case DeadState.Obstruction: return "상한 음식을 먹고 병에 걸렸다.";
                case DeadState.moneyNo: return "빈털터리로 거리에 나앉았다.";
                case DeadState.moneyOk: return "돈을 모아 고향으로 돌아갔다.";
            }
            return dead.ToString();
        }

        /// <summary>
        /// The stat view: per need an icon view named by its stat key (hunger, thirsty, ...) under
        /// img_back/Panel, and the five sliders STR, LUK, FRI, SPD, karma under img_back/stats.
        /// </summary>
        static void BuildStateView(Transform c, UImanager ui)
        {
            GameObject go = Make("StateView", c);
            go.AddComponent<Canvas>();
            GameObject back = Picture("img_back", go.transform).gameObject;
            StateViewChange change = back.AddComponent<StateViewChange>();
            // Four sprites, named box_0 to box_3.
            change.stateIcon = Sprites("box", 4);
            Transform panel = Make("Panel", back.transform).transform;
            foreach (string key in StatKeys)
            {
                GameObject view = Make(key, panel);
                Picture("Image", Picture("Icon", view.transform).transform);
                Label("Text", view.transform);
                GameObject slider = Make("Slider", view.transform);
                slider.AddComponent<Slider>();
                Picture("Image", Make("mask", slider.transform).transform);
                // IconSprite gets four sprites named after the key, such as hunger_0 to hunger_3.
                StateViewIcon icon = view.AddComponent<StateViewIcon>();
                // danger bands 0 to 3
                icon.IconSprite = Sprites(key, 4);
            }
            Transform stats = Make("stats", back.transform).transform;
            // Each stat gets a child named for it that holds a Slider with a Text, in the order
            // STR, LUK, FRI, SPD, karma.
            foreach (string stat in new string[] { "STR", "LUK", "FRI", "SPD", "karma" })
            {
                GameObject slider = Make("Slider", Make(stat, stats).transform);
                slider.AddComponent<Slider>();
                Label("Text", slider.transform);
            }
            Press("btn_close", back.transform, "닫기", () => ui.StateViewOnOff(false));
        }

        static void BuildBackMenu(Transform c)
        {
            GameObject go = Make("BackMenu", c);
            go.AddComponent<Canvas>();
            BackMenu menu = go.AddComponent<BackMenu>();
            Transform m = go.transform;
            Press("btn_load", m, "불러오기");
            Press("btn_newGame", m, "새 게임");
            Press("btn_rate", m, "평가하기");
            Press("btn_sendMail", m, "문의하기");
            Press("btn_like", m, "좋아요");
            Press("btn_exit", m, "게임 종료");
            // Only btn_back gets a listener in this builder.
            Press("btn_back", m, "돌아가기", () => menu.BackBtn());
            Popup(m, "popup_newGame", "새 게임을 시작할까요?\n저장된 진행은 사라집니다.");
            Popup(m, "popup_exit", "게임을 종료할까요?");
            Popup(m, "popup_load", "마지막 저장을 불러올까요?");
            Label("Text", Picture("load", m).transform, "로딩 중...");
            Label("txt_version", m);
        }

        static void Popup(Transform parent, string name, string question)
        {
            Transform popup = Picture(name, parent).transform;
            Label("Text", popup, question);
            Press("btn_yes", popup, "예");
            Press("btn_no", popup, "아니오");
        }

        /// <summary>
        /// The job panel: BlackPanel's own image first, then one image per job in AlbaName order;
        /// the floating texts under Txt_Alba each hide themselves after 1 to 2 s.
        /// </summary>
        static void BuildAlba(Transform c)
        {
            GameObject go = Make("Alba", c);
            // The Canvas component starts disabled while the object itself stays active.
            go.AddComponent<Canvas>().enabled = false;
            go.AddComponent<Alba>();
            Transform panel = Picture("BlackPanel", go.transform).transform;
            // One image per job in AlbaName order, so child 0 of BlackPanel is AlbaName 0.
            for (int i = 0; i < Dialogues.AlbaBoss.Length; i++)
                Picture(((AlbaName)i).ToString(), panel);
            Transform texts = Make("Txt_Alba", go.transform).transform;
            // Six floating texts, txt0 to txt5, each hiding itself through AlbaTextSetfalse.
            for (int i = 0; i < 6; i++)
                Label("txt" + i, texts).gameObject.AddComponent<AlbaTextSetfalse>();
        }

        // ================================================================ parts

        public static GameObject Make(string name, Transform parent = null, bool active = true)
        {
            // SetParent with worldPositionStays false keeps the new object's zero local transform
            // under the parent. Deactivating right after creation means components added later do
            // not wake until the object is activated.
            GameObject go = new GameObject(name);
            if (parent != null)
                go.transform.SetParent(parent, false);
            if (!active)
                go.SetActive(false);
            return go;
        }

        static Text Label(string name, Transform parent, string text = "")
        {
            Text label = Make(name, parent).AddComponent<Text>();
            label.text = text;
            return label;
        }

        static Image Picture(string name, Transform parent, bool active = true)
        {
            return Make(name, parent, active).AddComponent<Image>();
        }

        /// <summary>
        /// Always adds an Image and a Button; a null label adds no Text child while an empty one
        /// still does, and a listener is added only when onClick is given.
        /// </summary>
        static Button Press(string name, Transform parent, string label, UnityAction onClick = null)
        {
            GameObject go = Make(name, parent);
            go.AddComponent<Image>();
            Button button = go.AddComponent<Button>();
            if (label != null)
                Label("Text", go.transform, label);
            if (onClick != null)
                button.onClick.AddListener(onClick);
            return button;
        }

        static AudioClip Clip(string name, float seconds)
        {
            // Mono, 44100 Hz, not streamed; the length is seconds times 44100, cut to an int, so
            // 0.4 s gives 17640 samples.
            return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
        }

        static Sprite[] Sprites(string name, int count)
        {
            // Names run from name_0 to name_(count - 1); box with count 4 gives box_0 to box_3.
            Sprite[] sprites = new Sprite[count];
            for (int i = 0; i < count; i++)
                sprites[i] = new Sprite { name = name + "_" + i };
            return sprites;
        }
    }
}
