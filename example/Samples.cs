using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.UI;
using Cinemachine;
using Cinemachine.Examples;
using TAO;
using TAO.Dialogue;
using TAO.NodeSystem;

namespace Example
{
    /// <summary>
    /// Does the Unity editor's part for the samples scene (dotnet run --project example -- samples):
    /// the first-commit parts that no game scene holds, each wired as a designer would put it in a
    /// scene: the controllable character with its two buttons, a dialogue agent whose graph logs at
    /// each level, two virtual cameras and a timeline zone on the character's way, and a branching
    /// Dialogue.DialogueGraph (registered as "SampleTalk") beside the plain dialogue panel.
    /// Use: Engine.Reset(); Samples.Register(); Engine.LoadScene(Samples.Scene); Engine.Frame() ...
    /// </summary>
    public static class Samples
    {
        public const int Scene = 2;
        public const string TalkName = "SampleTalk";

        // The branch's condition: the character's Animator.GetBool("Walking"); the scene sets its target.
        static Dialogue.Condition walking;

        /// <summary>
        /// Registers the scene builder and the branching talk. Call it again after Engine.Reset
        /// (which clears the table).
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene(Scene, Build);
            Engine.RegisterResource(TalkName, MakeTalk());
        }

        public static void Build()
        {
            Scenes.Make("EventSystem").AddComponent<EventSystem>();
            GameObject canvas = Scenes.Make("Canvas");
            canvas.AddComponent<Canvas>();
            walking.target = BuildCharacter(canvas.transform);
            BuildAgent();
            BuildCameras();
            BuildPanel(canvas.transform);
        }

        /// <summary>
        /// The character tagged Player (its body and a 3D box for the timeline zone; sprite and
        /// animator on a child), its controller, and the buttons btn_left and btn_right: a press sets
        /// the move scale to -1 or 1, a release back to 0. Returns the character's animator.
        /// </summary>
        static Animator BuildCharacter(Transform canvas)
        {
            GameObject go = Scenes.Make("Character");
            go.tag = "Player";
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<BoxCollider>().size = new Vector3(0.5f, 1f, 1f);
            GameObject visual = Scenes.Make("Visual", go.transform);
            visual.AddComponent<SpriteRenderer>();
            Animator anim = visual.AddComponent<Animator>();
            ControllablePlayerCharacter character = go.AddComponent<ControllablePlayerCharacter>();

            ControllableCharacterController controller = Scenes.Make("Controller").AddComponent<ControllableCharacterController>();
            controller.defaultTarget = character;
            Walk("btn_left", canvas, controller, -1f);
            Walk("btn_right", canvas, controller, 1f);
            return anim;
        }

        static void Walk(string name, Transform canvas, ControllableCharacterController controller, float scale)
        {
            GameObject go = Scenes.Make(name, canvas);
            go.AddComponent<Image>();
            ButtonExtension button = go.AddComponent<ButtonExtension>();
            button.onButtonDown.AddListener(() => controller.SetMoveScale(scale));
            button.onButtonUp.AddListener(() => controller.SetMoveScale(0f));
        }

        /// <summary>
        /// An agent whose graph (entry, then a sequence of three debug nodes) logs at each level when
        /// the scene starts. The graph has no chat and no exit, so it needs nothing else in the scene.
        /// </summary>
        static void BuildAgent()
        {
            TAO.Dialogue.DialogueGraph graph = Graphs.New("SampleLogs");
            SequenceExecutionNode sequence = Graphs.Sequence(graph);
            Log(sequence, DebugLogNode.LogType.Log, "샘플 로그");
            Log(sequence, DebugLogNode.LogType.LogWarning, "샘플 경고");
            Log(sequence, DebugLogNode.LogType.LogError, "샘플 오류");
            Graphs.Link(Graphs.Entry(graph), sequence);
            Scenes.Make("DialogueAgent").AddComponent<DialogueAgentComponent>().dialogueGraph = graph;
        }

        static void Log(SequenceExecutionNode sequence, DebugLogNode.LogType type, string log)
        {
            DebugLogNode node = Graphs.Execute(sequence, sequence.graph.AddNode<DebugLogNode>());
            node.logType = type;
            node.log = log;
        }

        /// <summary>
        /// Two virtual cameras, the first moved on top at play by ActivateCamOnPlay (else the second,
        /// enabled later, would be live), and TimelineZone on the character's way right (x 2.5 to
        /// 3.5): a 3D trigger box with the director its GenericTrigger drives, playing from the start
        /// (the inspector's Play On Awake).
        /// </summary>
        static void BuildCameras()
        {
            CinemachineVirtualCamera first = Scenes.Make("CM vcam1").AddComponent<CinemachineVirtualCamera>();
            Scenes.Make("CM vcam2").AddComponent<CinemachineVirtualCamera>();
            Scenes.Make("ActivateCamOnPlay").AddComponent<ActivateCamOnPlay>().vcam = first;

            GameObject zone = Scenes.Make("TimelineZone");
            zone.transform.position = new Vector3(3f, 0f, 0f);
            BoxCollider box = zone.AddComponent<BoxCollider>();
            box.size = new Vector3(1f, 2f, 1f);
            box.isTrigger = true;
            PlayableDirector director = zone.AddComponent<PlayableDirector>();
            director.duration = 40;
            director.Play();
            zone.AddComponent<GenericTrigger>();
        }

        /// <summary>
        /// The plain dialogue panel (global namespace) with its script, portrait and choice panels;
        /// the choice panel is hidden until there are choices.
        /// </summary>
        static void BuildPanel(Transform canvas)
        {
            GameObject go = Scenes.Make("DialoguePanel", canvas);
            GameObject script = Scenes.Make("ScriptPanel", go.transform);
            script.AddComponent<Image>();
            Scenes.Make("Text", script.transform).AddComponent<Text>();
            script.AddComponent<ScriptPanel>();
            Scenes.Make("PortraitPanel", go.transform).AddComponent<PortraitPanel>();
            ChoicePanel choices = Scenes.Make("ChoicePanel", go.transform, false).AddComponent<ChoicePanel>();
            GameObject button = Scenes.Make("ChoiceButton", Scenes.Make("Prefabs", null, false).transform);
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            choices.buttonPrefab = button;
            // the global DialoguePanel, not TAO.Dialogue's
            go.AddComponent<DialoguePanel>();
        }

        /// <summary>
        /// The branching talk (namespace Dialogue). The start chat is not the first node but the first
        /// chat with no input; its answer 0 leads to "reply", answer 1 to a branch that goes to "pass"
        /// while the character walks and to "fail" while it stands.
        /// </summary>
        static Dialogue.DialogueGraph MakeTalk()
        {
            Dialogue.DialogueGraph graph = ScriptableObject.CreateInstance<Dialogue.DialogueGraph>();
            graph.name = TalkName;
            Dialogue.Chat reply = Chat(graph, "reply");
            Dialogue.Chat start = Chat(graph, "start", "안녕?", "뭐 하고 있어?");
            Dialogue.Branch branch = graph.AddNode<Dialogue.Branch>();
            walking = new Dialogue.Condition { methodName = "GetBool", args = new object[] { "Walking" } };
            branch.conditions = new Dialogue.Condition[] { walking };
            Graphs.Link(start, "answers 0", reply);
            Graphs.Link(start, "answers 1", branch);
            Graphs.Link(branch, "pass", Chat(graph, "pass"));
            Graphs.Link(branch, "fail", Chat(graph, "fail"));
            return graph;
        }

        /// <summary>A chat named for the host's output, with one port "answers i" per answer.</summary>
        static Dialogue.Chat Chat(Dialogue.DialogueGraph graph, string name, params string[] answers)
        {
            Dialogue.Chat chat = graph.AddNode<Dialogue.Chat>();
            chat.name = name;
            foreach (string answer in answers)
            {
                chat.AddDynamicOutput(typeof(XNode.Node.Connection), XNode.Node.ConnectionType.Multiple, "answers " + chat.answers.Count);
                chat.answers.Add(answer);
            }
            return chat;
        }
    }
}
