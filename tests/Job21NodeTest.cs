using System;
using System.IO;
using Example;
using TAO.Dialogue;
using TAO.NodeSystem;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Job 21: DebugLogNode executions and DialogueAgentComponent starting its graph.</summary>
    public class Job21NodeTest : GameTest
    {
        readonly StringWriter output;
        readonly StringWriter errors;

        public Job21NodeTest()
        {
            output = CaptureConsoleOut();
            errors = CaptureConsoleError();
        }

        static DebugLogNode Node(DebugLogNode.LogType type, string log)
        {
            DebugLogNode node = Graphs.New("debug").AddNode<DebugLogNode>();
            node.logType = type;
            node.log = log;
            return node;
        }

        [Fact]
        public void ComponentStartsItsGraphAtStart()
        {
            // entry -> sequence -> its execution, a debug node
            DialogueGraph graph = Graphs.New("agent");
            SequenceExecutionNode sequence = Graphs.Sequence(graph);
            Graphs.Execute(sequence, graph.AddNode<DebugLogNode>()).log = "노드 실행";
            Graphs.Link(Graphs.Entry(graph), sequence);
            DialogueAgentComponent component = new GameObject("Agent").AddComponent<DialogueAgentComponent>();
            component.dialogueGraph = graph;
            Assert.DoesNotContain("노드 실행", output.ToString());

            Engine.Frame();
            Assert.Contains("노드 실행", output.ToString());
            Assert.Same(component.agent, graph.ownerAgent);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void DebugNodeLogsAtItsLevel()
        {
            Node(DebugLogNode.LogType.Log, "plain").Execute();
            Node(DebugLogNode.LogType.LogWarning, "careful").Execute();
            Node(DebugLogNode.LogType.LogError, "broken").Execute();
            Node((DebugLogNode.LogType)3, "nowhere").Execute();
            Assert.Equal("plain" + Environment.NewLine + "Warning: careful" + Environment.NewLine, output.ToString());
            Assert.Equal("Error: broken" + Environment.NewLine, errors.ToString());
        }
    }
}
