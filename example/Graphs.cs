using System;
using UnityEngine;
using UnityEngine.Events;
using XNode;
using TAO.Dialogue;
using TAO.Dialogue.Portrait;
using TAO.NodeSystem.ConnType;

namespace Example
{
    /// <summary>
    /// One answer of a choice: its text and what it calls after the talk has ended.
    /// </summary>
    public class Answer
    {
        public string text;
        public UnityAction[] then;

        public Answer(string text, params UnityAction[] then)
        {
            this.text = text;
            this.then = then;
        }
    }

    /// <summary>
    /// Makes dialogue graphs (TAO.Dialogue.DialogueGraph) in code, node by node, as the xNode editor
    /// would: an entry, chat lines, choices, sequences with method-call executions, an exit.
    /// A method a graph calls is found in the scene when the node runs (a graph asset outlives the
    /// scenes), so graphs can be made once and reused across scene loads.
    /// </summary>
    public static class Graphs
    {
        public static DialogueGraph New(string name)
        {
            DialogueGraph graph = ScriptableObject.CreateInstance<DialogueGraph>();
            graph.name = name;
            return graph;
        }

        public static EntryNode Entry(DialogueGraph graph)
        {
            return graph.AddNode<EntryNode>();
        }

        public static ExitNode Exit(DialogueGraph graph)
        {
            return graph.AddNode<ExitNode>();
        }

        /// <summary>A line, the same text in every language slot (the Korean one is what counts).</summary>
        public static ChatNode Chat(DialogueGraph graph, string who, string text, bool isRight = false)
        {
            ChatNode node = graph.AddNode<ChatNode>();
            node.charName = who;
            node.isRight = isRight;
            node.text = Texts(text, 4);
            return node;
        }

        /// <summary>A line with one button per answer; answer i leaves by the port "choice{i}".</summary>
        public static ChoiceNode Choice(DialogueGraph graph, string who, string text, params string[] answers)
        {
            ChoiceNode node = graph.AddNode<ChoiceNode>();
            node.charName = string.IsNullOrEmpty(who) ? "empty" : who;
            node.text = Texts(text, 3);
            node.txt_color = Color.white;
            for (int i = 0; i < answers.Length; i++)
            {
                ChoiceNode.Choice choice = new ChoiceNode.Choice();
                choice.portName = "choice" + i;
                choice.text = Texts(answers[i], 3);
                node.choices.Add(choice);
                node.AddDynamicOutput(typeof(Connection), Node.ConnectionType.Multiple, choice.portName);
            }
            return node;
        }

        /// <summary>
        /// A sequence whose executions call the given methods (one invokeMethod node each), after
        /// the node linked to its output has been entered.
        /// </summary>
        public static SequenceExecutionNode Sequence(DialogueGraph graph, params UnityAction[] calls)
        {
            SequenceExecutionNode node = graph.AddNode<SequenceExecutionNode>();
            for (int i = 0; i < calls.Length; i++)
            {
                string port = "exec" + node.executions.Count;
                node.AddDynamicOutput(typeof(ExecutionConn), Node.ConnectionType.Multiple, port);
                node.executions.Add(port);
                invokeMethod invoke = graph.AddNode<invokeMethod>();
                if (invoke.Method == null)
                    invoke.Method = new UnityEvent();
                invoke.Method.AddListener(calls[i]);
                node.GetOutputPort(port).Connect(invoke.GetInputPort("exec"));
            }
            return node;
        }

        /// <summary>Adds an execution node (e.g. a PortraitChangeNode) to a sequence, run after its calls.</summary>
        public static T Execute<T>(SequenceExecutionNode sequence, T execution) where T : TAO.NodeSystem.ExecutionNode
        {
            string port = "exec" + sequence.executions.Count;
            sequence.AddDynamicOutput(typeof(ExecutionConn), Node.ConnectionType.Multiple, port);
            sequence.executions.Add(port);
            sequence.GetOutputPort(port).Connect(execution.GetInputPort("exec"));
            return execution;
        }

        /// <summary>A portrait shown on one side (a PortraitChangeNode in the graph).</summary>
        public static PortraitChangeNode Portrait(DialogueGraph graph, PortraitNode.TargetPortrait side, Sprite sprite)
        {
            PortraitChangeNode node = graph.AddNode<PortraitChangeNode>();
            node.target = side;
            node.portraitSprite = sprite;
            return node;
        }

        public static FadeInAndOutWithTime Fade(DialogueGraph graph, int hour)
        {
            FadeInAndOutWithTime node = graph.AddNode<FadeInAndOutWithTime>();
            node.hour = hour;
            return node;
        }

        public static ConditionNode Conditions(DialogueGraph graph, params Condition[] conditions)
        {
            ConditionNode node = graph.AddNode<ConditionNode>();
            node.conditions = conditions;
            return node;
        }

        /// <summary>Links the output port of one node to the "input" port of the next.</summary>
        public static void Link(Node from, string port, Node to)
        {
            from.GetOutputPort(port).Connect(to.GetInputPort("input"));
        }

        public static void Link(Node from, Node to)
        {
            Link(from, "output", to);
        }

        /// <summary>
        /// Where the talk goes after a line: straight to the exit, or, when there is something to
        /// call, to a sequence that first ends the talk and then calls it (so the call may open the
        /// next talk).
        /// </summary>
        public static DialogueNode End(DialogueGraph graph, params UnityAction[] then)
        {
            ExitNode exit = Exit(graph);
            if (then == null || then.Length == 0)
                return exit;
            SequenceExecutionNode sequence = Sequence(graph, then);
            Link(sequence, exit);
            return sequence;
        }

        /// <summary>entry -> line -> ... -> exit, then the calls.</summary>
        public static DialogueGraph Say(string name, string who, string text, params UnityAction[] then)
        {
            return Lines(name, who, new string[] { text }, then);
        }

        /// <summary>entry -> one line after another -> exit, then the calls.</summary>
        public static DialogueGraph Lines(string name, string who, string[] texts, params UnityAction[] then)
        {
            DialogueGraph graph = New(name);
            Node last = Entry(graph);
            for (int i = 0; i < texts.Length; i++)
            {
                ChatNode chat = Chat(graph, who, texts[i]);
                Link(last, chat);
                last = chat;
            }
            Link(last, End(graph, then));
            return graph;
        }

        /// <summary>entry -> the calls at once (no line), the talk ending first.</summary>
        public static DialogueGraph Do(string name, params UnityAction[] then)
        {
            DialogueGraph graph = New(name);
            Link(Entry(graph), End(graph, then));
            return graph;
        }

        /// <summary>entry -> a question with its answers; each answer ends the talk, then calls.</summary>
        public static DialogueGraph Ask(string name, string who, string text, params Answer[] answers)
        {
            DialogueGraph graph = New(name);
            string[] texts = new string[answers.Length];
            for (int i = 0; i < answers.Length; i++)
                texts[i] = answers[i].text;
            ChoiceNode choice = Choice(graph, who, text, texts);
            Link(Entry(graph), choice);
            for (int i = 0; i < answers.Length; i++)
                Link(choice, "choice" + i, End(graph, answers[i].then));
            return graph;
        }

        /// <summary>A call on the scene's MethodCaller, found when the node runs.</summary>
        public static UnityAction Method(Action<MethodCaller> call)
        {
            return () => call(UnityEngine.Object.FindObjectOfType<MethodCaller>());
        }

        /// <summary>A call on the scene's TimelineCaller, found when the node runs.</summary>
        public static UnityAction Timeline(Action<TimelineCaller> call)
        {
            return () => call(UnityEngine.Object.FindObjectOfType<TimelineCaller>());
        }

        static string[] Texts(string text, int count)
        {
            string[] texts = new string[count];
            for (int i = 0; i < count; i++)
                texts[i] = text;
            return texts;
        }
    }
}
