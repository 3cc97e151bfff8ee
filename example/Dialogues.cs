/*
 * Builds every dialogue graph the game uses and keeps them in static fields that Scenes reads
 * while it builds the game scene. Make first creates a hidden holder that persists across scenes,
 * carrying a MethodCaller and a portrait sprite, because the NPC condition and the quest portrait
 * node point at them. It then fills the job, NPC and quest tables, the one-line system and ending
 * talks, and the map, object and timeline tables. NPC talks are not kept in fields: they go into
 * NpcResources as path and graph pairs, which Scenes.Register hands to the resource table in list
 * order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using TAO.Dialogue;
using TAO.Dialogue.Portrait;
using static Example.Graphs;

namespace Example
{
    /// <summary>
    /// The dialogue graphs the game reaches, made once by Make() (the editor's assets): the jobs'
    /// talks, the NPCs' talks (registered in the Resources table under the paths NPcManager loads),
    /// the quest talks of NpcDialogList, the endings, the maps' and objects' talks, and the lines of
    /// the timelines.
    /// </summary>
    public static class Dialogues
    {
        /// <summary>Job NPC of each AlbaName (NPC id of CSV/AlbaData's StartNPC) and its speaker name.</summary>
        public static readonly string[] AlbaBoss = { "지거", "학원 원장", "호프집 사장", "게임장 주인", "식료품점 주인", "신부님", "신부님" };
        /// <summary>Levels of each job, as AlbaDataBase has them.</summary>
        public static readonly int[] AlbaMaxLevel = { 1, 3, 3, 3, 3, 1, 1 };

        // Jobs, indexed by AlbaName value, then by level.
        public static AlbaDialogue[][] AlbaAccept;
        /// <summary>
        /// Same shape as AlbaAccept: AlbaEnd[n] has AlbaMaxLevel[n] entries, so for n = 1 the valid
        /// levels are 0 to 2.
        /// </summary>
        public static AlbaDialogue[][] AlbaEnd;
        /// <summary>
        /// One graph per job, not per level, indexed like AlbaBoss.
        /// </summary>
        public static DialogueGraph[] AlbaNotActive;

        /// <summary>
        /// One-line talks with no speaker; Scenes.BuildGame gives the first to MapManager and the
        /// other two to NPcManager.
        /// </summary>
        public static DialogueGraph ClosedMap;
        public static DialogueGraph TheftOver;
        public static DialogueGraph NotTheft;

        // PlayerManager's ending talks.
        public static DialogueGraph Starvation, Dehydration, Fatigue, Suicide, Drinking;

        // NpcDialogList, by field name.
        public static Dictionary<string, DialogueGraph> Quests;

        // MapData talks by map number (null where the map has none).
        public static DialogueGraph[] MapEntrance;
        /// <summary>
        /// Both arrays have 12 slots, one for each map 0 to 11; Scenes' Interior reads the slot for
        /// its map number as is, so a map without a talk gets null.
        /// </summary>
        public static DialogueGraph[] MapExit;

        // Objects of the maps.
        public static DialogueGraph[] Passerby;
        /// <summary>
        /// SofaFirst and DoorFirst are the first-time talks of their objects; the rest are passed
        /// to Scenes' Talks as default talks.
        /// </summary>
        public static DialogueGraph Bed, SofaFirst, SofaRest, SofaNap, BoxRent, BoxLocked, DoorFirst, DoorOut, Bench, Shadow;
        /// <summary>
        /// Indexed by destination map; MakeObjects fills slots 1 to 11.
        /// </summary>
        public static DialogueGraph[] DoorTo;

        // Timeline dialogue clips (ShowDialog), by director index.
        public static DialogueGraph[] TimelineTalk;

        /// <summary>The NPC talks, in the order they are registered as resources.</summary>
        public static List<KeyValuePair<string, DialogueGraph>> NpcResources;

        /// <summary>
        /// What the graph assets point at outside themselves, as assets point at prefabs in the
        /// editor: a MethodCaller for the conditions, and the portraits. Kept across scene loads.
        /// </summary>
        public static MethodCaller CallerPrefab;
        /// <summary>
        /// A sprite that carries only a name; the Q009 talk shows it as the left portrait.
        /// </summary>
        public static Sprite HomelessPortrait;

        /// <summary>
        /// Order matters: CallerPrefab and HomelessPortrait are set before MakeNpcs and MakeQuests
        /// read them, and MakeMaps fills the tables that Scenes' Interior reads later. A second
        /// call replaces every field with new graphs and creates another Assets object.
        /// </summary>
        public static void Make()
        {
            // The holder is inactive, so its MethodCaller does not wake, yet it can still be the
            // target that conditions point at.
            GameObject assets = new GameObject("Assets");
            assets.SetActive(false);
            // Survives scene loads, so graphs that point at CallerPrefab stay valid when the game
            // scene replaces the title scene.
            Object.DontDestroyOnLoad(assets);
            CallerPrefab = assets.AddComponent<MethodCaller>();
            HomelessPortrait = new Sprite { name = "portrait_homeless" };

            MakeJobs();
            MakeNpcs();
            MakeQuests();

            ClosedMap = Say("closedMap", string.Empty, "(문이 닫혀 있다. 지금은 들어갈 수 없다.)");
            TheftOver = Say("theftOver", string.Empty, "(오늘은 이미 훔쳤다. 더 하면 들킬 것 같다.)");
            NotTheft = Say("notTheft", string.Empty, "(아직 훔치는 법을 모른다.)");

            // Scenes.BuildGame gives these five to PlayerManager's matching Dia_ fields; each
            // graph name matches its field name.
            Starvation = Say("Dia_starvation", string.Empty, "(배가 너무 고파서 눈앞이 캄캄하다...)");
            Dehydration = Say("Dia_dehydration", string.Empty, "(목이 타들어 간다... 물이 필요해...)");
            Fatigue = Say("Dia_fatigue", string.Empty, "(너무 피곤해서 쓰러질 것 같다...)");
            Suicide = Say("Dia_Suicide", string.Empty, "(모든 것이 괴롭다... 더는 버틸 수 없어...)");
            Drinking = Say("Dia_drinking", string.Empty, "(술을 너무 많이 마셨다... 속이 뒤집힌다...)");

            MakeMaps();
            MakeObjects();
            MakeTimelines();
        }

        /// <summary>
        /// Builds the job tables from the parallel arrays AlbaBoss and AlbaMaxLevel, so both must
        /// keep one entry per AlbaName value in the same order. Example: n = 2 with AlbaMaxLevel 3
        /// gives AlbaAccept[2] and AlbaEnd[2] three AlbaDialogue each, with graph names made of the
        /// AlbaName member name plus _accept0 to _accept2, and one AlbaNotActive graph.
        /// </summary>
        static void MakeJobs()
        {
            AlbaAccept = new AlbaDialogue[AlbaBoss.Length][];
            AlbaEnd = new AlbaDialogue[AlbaBoss.Length][];
            AlbaNotActive = new DialogueGraph[AlbaBoss.Length];
            for (int n = 0; n < AlbaBoss.Length; n++)
            {
                // A fresh copy each iteration, because the AlbaYesExit lambdas capture it;
                // capturing n would make every lambda see the loop's final value, 7.
                int alba = n;
                string who = AlbaBoss[n];
                string job = ((AlbaName)n).ToString();
                AlbaAccept[n] = new AlbaDialogue[AlbaMaxLevel[n]];
                AlbaEnd[n] = new AlbaDialogue[AlbaMaxLevel[n]];
                for (int level = 0; level < AlbaMaxLevel[n]; level++)
                {
                    // Every level gets its own four graphs with level-suffixed names, though the
                    // lines are the same at every level.
                    AlbaDialogue accept = new AlbaDialogue();
                    accept.dialogues = new DialogueGraph[] {
                        // 0 accepted: the job is done at once, AlbaEnd gives its result.
                        Say(job + "_accept" + level, who, "좋아, 일을 시작하지. 열심히 해 보게.", Method(m => m.AlbaEnd())),
                        // 1 refused for today
                        Say(job + "_refuse" + level, who, "오늘은 자네에게 줄 일이 없네."),
                        // 2 daily limit reached
                        Say(job + "_limit" + level, who, "오늘 일은 이미 다 끝났네. 내일 다시 오게."),
                        // 3 level up (IsAlbaLeveup)
                        Say(job + "_levelup" + level, who, "실력이 많이 늘었군! 이제 더 어려운 일을 맡겨 보지.") };
                    AlbaAccept[n][level] = accept;

                    AlbaDialogue end = new AlbaDialogue();
                    end.dialogues = new DialogueGraph[] {
                        // 0 success, 1 failure, 2 success with a level up; then back out (AlbaYesExit).
                        Say(job + "_success" + level, who, "수고했네. 여기 품삯일세.", Method(m => m.AlbaYesExit(alba))),
                        Say(job + "_fail" + level, who, "오늘은 영 시원찮군. 조금만 주겠네.", Method(m => m.AlbaYesExit(alba))),
                        Say(job + "_successLevelup" + level, who, "아주 잘했네! 실력이 늘었군.", Method(m => m.AlbaYesExit(alba))) };
                    AlbaEnd[n][level] = end;
                }
                // Built once per job, outside the level loop.
                AlbaNotActive[n] = Say(job + "_notActive", who, "지금은 일할 시간이 아니네.");
            }
        }

        /// <summary>
        /// Adds every NPC talk to NpcResources under the path
        /// NPCDialouge/&lt;id&gt;/&lt;kind&gt;/&lt;name&gt;, where kind is normal, exit, like or
        /// event. Example: the level-2 like talk of id 9 is registered at
        /// NPCDialouge/9/like/9_like2. NpcResources is made anew here, so a second run does not add
        /// to the old list.
        /// </summary>
        static void MakeNpcs()
        {
            NpcResources = new List<KeyValuePair<string, DialogueGraph>>();
            // One delegate shared by every answer that leaves the map; answers built without an
            // action carry none.
            UnityAction exitMap = Method(m => m.ShowExit());

            // 3 지거 (street): begging job, like talk.
            Npc(3, Ask("3_normal0", "지거", "어이, 꼬마 외계인. 무슨 일이야?",
                new Answer("일하기", Method(m => m.AlbaStart(0))),
                new Answer("대화하기", Method(m => m.NPClikeDialogue())),
                new Answer("나가기")));
            // 4 노숙자 (alley): a different line when the player looks hungry (a condition).
            DialogueGraph homeless = New("4_normal0");
            // The condition calls CheckHunger with argument 80 on CallerPrefab. Make sets that
            // field before calling this method; any earlier and the target would be null.
            Condition hungry = new Condition();
            hungry.target = CallerPrefab;
            hungry.methodName = "CheckHunger";
            hungry.args = new object[] { 80 };
            ConditionNode check = Conditions(homeless, hungry);
            ChatNode fed = Chat(homeless, "노숙자", "배고파 보이는군. 일을 해서 뭐라도 사 먹어.");
            ChatNode cold = Chat(homeless, "노숙자", "...추운 밤이야. 오늘도 살아남아야지.");
            // Wiring: the entry leads to the condition, the condition's ports named pass and fail
            // lead to one line each, and both lines lead to the exit.
            Link(Entry(homeless), check);
            Link(check, "pass", fed);
            Link(check, "fail", cold);
            Link(fed, Exit(homeless));
            Link(cold, Exit(homeless));
            Npc(4, homeless);
            // 5 집주인 (street, by the house)
            Npc(5, Say("5_normal0", "집주인", "집세는 꼬박꼬박 내라고. 밀리면 바로 내쫓을 거야."));
            // 9 호프집 사장 (pub): job, drinks (shop), like talk.
            Npc(9, Ask("9_normal0", "호프집 사장", "어서 와요! 오늘은 뭘 할래요?",
                new Answer("일하기", Method(m => m.AlbaStart(2))),
                new Answer("마시기", Method(m => m.ShowShop((int)eSHOP.Pub))),
                new Answer("대화하기", Method(m => m.NPClikeDialogue())),
                new Answer("나가기", exitMap)));
            // 10 학원 원장 (academy)
            Npc(10, Ask("10_normal0", "학원 원장", "물약 학원에 온 걸 환영하네.",
                new Answer("일하기", Method(m => m.AlbaStart(1))),
                new Answer("나가기", exitMap)));
            // 11 식료품점 주인 (grocery): job, shop, theft.
            Npc(11, Ask("11_normal0", "식료품점 주인", "어서 오세요. 싱싱한 재료가 많아요.",
                new Answer("일하기", Method(m => m.AlbaStart(4))),
                new Answer("사기", Method(m => m.ShowShop((int)eSHOP.GroceryStore))),
                new Answer("훔치기", Method(m => m.NpcEventDialogue())),
                new Answer("나가기", exitMap)));
            // 12 신부님 (church): two jobs.
            Npc(12, Ask("12_normal0", "신부님", "신의 축복이 함께하길. 도움이 필요한가요?",
                new Answer("아이 돌보기", Method(m => m.AlbaStart(5))),
                new Answer("청소하기", Method(m => m.AlbaStart(6))),
                new Answer("나가기", exitMap)));
            // 16 게임장 주인 (gambling house): job, theft (ends in jail when caught).
            Npc(16, Ask("16_normal0", "게임장 주인", "한 판 하러 왔나? 아니면 일하러?",
                new Answer("일하기", Method(m => m.AlbaStart(3))),
                new Answer("훔치기", Method(m => m.NpcEventDialogue())),
                new Answer("나가기", exitMap)));

            // names and ids are parallel arrays; each id gets a farewell talk at
            // NPCDialouge/<id>/exit/<id>_exit, for example NPCDialouge/16/exit/16_exit.
            string[] names = { "지거", "노숙자", "집주인", "호프집 사장", "학원 원장", "식료품점 주인", "신부님", "게임장 주인" };
            int[] ids = { 3, 4, 5, 9, 10, 11, 12, 16 };
            for (int i = 0; i < ids.Length; i++)
            {
                int id = ids[i];
                Register("NPCDialouge/" + id + "/exit/" + id + "_exit", Say(id + "_exit", names[i], "그럼 또 보자고."));
            }

            // Like talks, one per like level (LikePoint "10|1/30|2": levels 0, 1, 2).
            string[][] likes = {
                new string[] { "흠, 넌 누구지? 처음 보는 얼굴인데.", "요즘 자주 보는군. 밥은 먹고 다니냐?", "이제 친구라고 해도 되겠어. 훔치는 법을 알려 줄까?" },
                new string[] { "처음 오셨어요? 천천히 둘러보세요.", "또 오셨네요! 단골이 되어 가는군요.", "우리 가게의 가족이나 다름없어요." } };
            // likes, likeIds and likeNames are parallel: likes[i][level] becomes NPC likeIds[i]'s
            // talk for that level, so adding a level means adding one string to the inner array.
            int[] likeIds = { 3, 9 };
            string[] likeNames = { "지거", "호프집 사장" };
            for (int i = 0; i < likeIds.Length; i++)
                for (int level = 0; level < likes[i].Length; level++)
                    Register("NPCDialouge/" + likeIds[i] + "/like/" + likeIds[i] + "_like" + level,
                        Say(likeIds[i] + "_like" + level, likeNames[i], likes[i][level]));

            // Theft events (isEvent): event0 success, event1 caught (jail for an NPC with ENDING).
            int[] eventIds = { 11, 16 };
            string[] eventNames = { "식료품점 주인", "게임장 주인" };
            // Only ids 11 and 16 get theft events. event0 has no speaker and no action; event1 is
            // spoken by the owner and calls NpcEventisEnding.
            for (int i = 0; i < eventIds.Length; i++)
            {
                Register("NPCDialouge/" + eventIds[i] + "/event/event0",
                    Say(eventIds[i] + "_event0", string.Empty, "(아무도 모르게 돈을 슬쩍했다!)"));
                Register("NPCDialouge/" + eventIds[i] + "/event/event1",
                    Say(eventIds[i] + "_event1", eventNames[i], "이 도둑놈! 딱 걸렸어!", Method(m => m.NpcEventisEnding())));
            }
        }

        /// <summary>
        /// The path ends with the graph's own name, so the graph must already carry the name it is
        /// loaded by, for example 3_normal0.
        /// </summary>
        static void Npc(int id, DialogueGraph normal)
        {
            Register("NPCDialouge/" + id + "/normal/" + normal.name, normal);
        }

        /// <summary>
        /// Adds the entry without checking for a repeated path; the call order here is the order in
        /// which Scenes.Register registers the entries.
        /// </summary>
        static void Register(string path, DialogueGraph graph)
        {
            NpcResources.Add(new KeyValuePair<string, DialogueGraph>(path, graph));
        }

        /// <summary>
        /// Scenes.BuildGame uses each key as the name of a public field of NpcDialogList and sets
        /// that field by reflection, so every key must match a field name exactly, for example
        /// Q014_learnSteel.
        /// </summary>
        static void MakeQuests()
        {
            Quests = new Dictionary<string, DialogueGraph>();
            Quests["Q005_2"] = Say("Q005_2", "집주인", "집세를 안 냈으니 방은 못 써. 돈 가져오면 다시 생각해 보지.");
            // Q009 shows the homeless man's portrait while he talks.
            DialogueGraph q009 = New("Q009");
            // The sequence node runs the portrait node as its step, so the left portrait is set
            // before the first line; HomelessPortrait already exists by then, because Make creates
            // it first.
            SequenceExecutionNode show = Sequence(q009);
            Execute(show, Portrait(q009, PortraitNode.TargetPortrait.Left, HomelessPortrait));
            ChatNode first = Chat(q009, "노숙자", "처음 보는 얼굴이군. 이 도시는 처음인가?");
            ChatNode second = Chat(q009, "노숙자", "일자리가 필요하면 사람들에게 말을 걸어 봐. 다들 친절하진 않지만.");
            Link(Entry(q009), show);
            Link(show, first);
            Link(first, second);
            // The last line leads to an end node that calls ClearQ009, not to a plain exit.
            Link(second, End(q009, Method(m => m.ClearQ009())));
            Quests["Q009"] = q009;
            Quests["Q010"] = Say("Q010", "호프집 사장", "아무나 쓰진 않아요. 노숙자 아저씨한테 추천을 받아 와요.", Method(m => m.ClearQ010_2()));
            Quests["Q010_1"] = Say("Q010_1", "노숙자", "호프집에서 일하고 싶다고? 내가 말해 두지.");
            Quests["Q010_2"] = Say("Q010_2", "노숙자", "추천서는 이미 써 줬잖아. 호프집에 가 봐.");
            Quests["Q010_3"] = Say("Q010_3", "호프집 사장", "추천을 받아 왔군요. 좋아요, 오늘부터 일해요.", Method(m => m.ClearQ010()));
            Quests["Q011"] = Say("Q011", "식료품점 주인", "일손은 필요하지만... 믿을 만한 사람인지 모르겠네요. 신부님께 여쭤 볼게요.", Method(m => m.ClearQ011_2()));
            Quests["Q011_1"] = Say("Q011_1", "신부님", "식료품점 주인에게 당신 이야기를 잘 해 두었어요.");
            Quests["Q011_2"] = Say("Q011_2", "신부님", "이미 말해 두었답니다. 가 보세요.");
            Quests["Q011_3"] = Say("Q011_3", "식료품점 주인", "신부님 말씀 들었어요. 내일부터, 아니 오늘부터 일해요.", Method(m => m.ClearQ011()));
            Quests["Q012"] = Say("Q012", "호프집 사장", "일 잘하네요. 게임장 주인이 사람을 구한대요. 이제 게임장에 들어갈 수 있을 거예요.", Method(m => m.ClearQ012()));
            Quests["Q013"] = Say("Q013", "게임장 주인", "호프집 사장 소개로 왔나? 좋아, 여기서 일해 봐.", Method(m => m.ClearQ013()));
            Quests["Q013_1"] = Say("Q013_1", "게임장 주인", "칩 나르는 일부터 시작하지.");
            Quests["Q013_2"] = Say("Q013_2", "게임장 주인", "할 말 없으면 가 봐.");
            // ClearQuest and CallQuest take the quest number as a string, such as 14_2 for the
            // first lesson.
            Quests["Q014"] = Say("Q014", "지거", "구걸만으로는 못 살아. 은행에서 돈을 빌려 봐... 안 빌려 주겠지만.", Method(m => m.ClearQuest("14")));
            Quests["Q014_1"] = Say("Q014_1", "지거", "돈도 없으면서 뭘 배우겠다고? 100$는 가져와.");
            Quests["Q014_2"] = Say("Q014_2", "지거", "100$만 내면 훔치는 법을 알려 주지. 첫 번째 수업이야.", Method(m => m.ClearQuest("14_2")));
            Quests["Q014_3"] = Say("Q014_3", "지거", "두 번째 수업이다. 손을 더 가볍게.", Method(m => m.ClearQuest("14_3")));
            Quests["Q014_4"] = Say("Q014_4", "지거", "이제 다 배웠어. 실전으로 해 봐.", Method(m => m.ClearQuest("14_4")));
            Quests["Q014_5"] = Say("Q014_5", "지거", "더 가르칠 건 없어. 용돈이나 좀 줘 봐.", Method(m => m.ClearQuest("14_5")));
            Quests["Q014_learnSteel"] = Ask("Q014_learnSteel", "지거", "또 왔군. 뭘 하고 싶어?",
                new Answer("훔치기 배우기", Method(m => m.CallQuest("14"))),
                new Answer("일하기", Method(m => m.AlbaStart(0))),
                new Answer("나가기"));
        }

        /// <summary>
        /// Both tables are rebuilt with 12 slots. Only maps 6 and 7 get an entrance talk and only
        /// maps 2 to 8 get an exit talk; every other slot stays null.
        /// </summary>
        static void MakeMaps()
        {
            MapEntrance = new DialogueGraph[12];
            MapExit = new DialogueGraph[12];
            UnityAction exitMap = Method(m => m.ShowExit());
            MapEntrance[6] = Ask("map6_entrance", "점원", "어서 오세요! 편의점입니다.",
                new Answer("물건 사기", Method(m => m.ShowShop((int)eSHOP.Convenience))),
                new Answer("나가기", exitMap));
            MapEntrance[7] = Ask("map7_entrance", "전당포 주인", "뭘 맡기러 왔나, 사러 왔나?",
                new Answer("물건 보기", Method(m => m.ShowShop((int)eSHOP.PawnShop))),
                new Answer("나가기", exitMap));
            // Every interior exit returns to map 0 through the timeline caller; map 5's graph, for
            // example, is map5_exit.
            for (int map = 2; map <= 8; map++)
                MapExit[map] = Say("map" + map + "_exit", string.Empty, "(밖으로 나왔다.)", Timeline(t => t.MapChange(0)));
        }

        /// <summary>
        /// Builds the talks of the map objects. DoorFirst runs its actions in order: the state
        /// change, SetMap01, showing the opened door, then the move to map 0. GameObject.Find sees
        /// only active objects, so the active door is found by its full path, and transform.Find
        /// then reaches its inactive doorOpened child. Scenes.BuildMaps creates those names; Map_01
        /// is map 1 written with two digits.
        /// </summary>
        static void MakeObjects()
        {
            // Index 0 is the first-meeting talk, which changes the object's state; indexes 1 and 2
            // are the talks used after that.
            Passerby = new DialogueGraph[] {
                Say("passerby_first", "행인", "외계인이라고? 신기하네. 이 동네는 처음이지?", Method(m => m.ObjectStateChange())),
                Say("passerby_0", "행인", "바빠, 바빠."),
                Say("passerby_1", "행인", "요즘 장사가 영 안 돼." ) };
            Bed = Ask("bed", string.Empty, "(낡은 침대다. 잘까?)",
                new Answer("잔다 (8시간)", Timeline(t => t.DoSleep(8))),
                new Answer("그만둔다"));
            SofaFirst = Say("sofa_first", string.Empty, "(푹신한 소파다. 누가 버린 걸까?)", Method(m => m.ObjectStateChange()));
            SofaRest = Say("sofa_rest", string.Empty, "(소파에 기대어 멍하니 있었다.)");
            // a nap: a line, an hour passes behind the fade, a line
            SofaNap = New("sofa_nap");
            ChatNode before = Chat(SofaNap, string.Empty, "(소파에서 잠깐 눈을 붙였다.)");
            FadeInAndOutWithTime fade = Fade(SofaNap, 1);
            ChatNode after = Chat(SofaNap, string.Empty, "(한 시간이 지났다.)");
            Link(Entry(SofaNap), before);
            Link(before, fade);
            Link(fade, after);
            Link(after, Exit(SofaNap));
            BoxRent = Say("box_rent", string.Empty, "(집세 고지서가 붙어 있다. 다음 집세는 500$.)");
            BoxLocked = Say("box_locked", string.Empty, "(자물쇠가 바뀌었다. 집세를 내기 전엔 못 쓴다.)");
            // once the opened state is set, the opened door shows (its OpenDoor plays the open animation)
            DoorFirst = Say("door_first", string.Empty, "(문을 열었다. 낯선 도시가 보인다.)",
                Method(m => m.ObjectStateChange()), Method(m => m.SetMap01()),
                () => GameObject.Find("MapManager/Map_01/door").transform.Find("doorOpened").gameObject.SetActive(true),
                Timeline(t => t.MapChange(0)));
            DoorOut = Do("door_out", Timeline(t => t.MapChange(0)));
            // Slot i leads to map i; the loop fills slots 1 to 11.
            DoorTo = new DialogueGraph[12];
            for (int map = 1; map < 12; map++)
            {
                // A copy for each iteration so each MapChange lambda keeps its own map; capturing
                // map would give every door 12.
                int next = map;
                DoorTo[map] = Do("door_to" + map, Timeline(t => t.MapChange(next)));
            }
            Bench = Ask("bench", string.Empty, "(공원 벤치다. 여기서 잘까?)",
                new Answer("여기서 잔다 (6시간)", Timeline(t => t.DoSleepOutSide(6))),
                new Answer("그만둔다"));
            // Shadow has no line: interacting only starts the sudden event through
            // SuddenEvent.Instance.
            Shadow = Do("shadow", () => SuddenEvent.Instance.SuddenStart());
        }

        /// <summary>
        /// TimelineTalk[i] is the talk of timeline i in Scenes.BuildTimelines. Each graph ends by
        /// calling Restarttimeline so that the director, paused by the talk, goes on. Slot 8 is
        /// never set, because timeline 8 has no talk and Scenes skips it.
        /// </summary>
        static void MakeTimelines()
        {
            // One shared delegate placed last on every talk, after any quest method, so the quest
            // is updated before the timeline resumes.
            UnityAction resume = Timeline(t => t.Restarttimeline());
            TimelineTalk = new DialogueGraph[10];
            TimelineTalk[0] = Lines("timeline0_opening", string.Empty, new string[] {
                "(...여긴 어디지? 우주선이 추락했다.)",
                "(살아남으려면 돈을 벌어야 한다. 밖으로 나가 보자.)" }, resume);
            TimelineTalk[1] = Say("timeline1", string.Empty, "(바람이 차다.)", resume);
            TimelineTalk[2] = Say("timeline2", string.Empty, "(어디선가 음악 소리가 들린다.)", resume);
            TimelineTalk[3] = Say("timeline3_firstMoney", string.Empty, "(처음으로 돈을 벌었다! 그런데 배가 고파졌다.)", resume);
            TimelineTalk[4] = Say("timeline4_rentPaid", "집주인", "집세 500$ 잘 받았어. 다음 주에 또 보자고.",
                Method(m => m.ClearQ003_1()), resume);
            TimelineTalk[5] = Say("timeline5", string.Empty, "(거리가 조용하다.)", resume);
            TimelineTalk[6] = Say("timeline6", string.Empty, "(누군가 지켜보는 것 같다.)", resume);
            TimelineTalk[7] = Say("timeline7_rentUnpaid", "집주인", "집세를 안 내? 그럼 방 빼!",
                Method(m => m.ClearQ003_2ANDQ004()), resume);
            // Both answers resume the timeline; they differ only in the quest method they call.
            TimelineTalk[9] = Ask("timeline9_q006", "집주인", "어젯밤 소란 피운 게 너지? 어떻게 할 거야?",
                new Answer("참는다", Method(m => m.ClearQ006_11()), resume),
                new Answer("100$를 낸다", Method(m => m.ClearQ006_12()), resume));
        }
    }
}
