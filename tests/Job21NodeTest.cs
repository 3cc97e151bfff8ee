/*
 * Checks DebugLogNode output. In the samples scene, DialogueAgentComponent runs its graph on the
 * first frame. The info and warning lines go to standard output, with a "Warning: " prefix on the
 * second. The error line, prefixed "Error: ", goes to standard error. The component's agent must
 * be set as the graph's owner. A log type outside the three defined values writes nothing.
 */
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

        [Fact]
        public void AgentLogsAtEachLevelWhenTheSceneStarts()
        {
            Engine.LoadScene(Samples.Scene);
            // Loading the scene alone logs nothing; the graph runs only once a frame is stepped.
            Assert.DoesNotContain("샘플 로그", output.ToString());

            Engine.Frame();
            // The info and warning lines must be consecutive and in this order.
            Assert.Contains("샘플 로그" + Environment.NewLine + "Warning: 샘플 경고" + Environment.NewLine, output.ToString());
            Assert.Equal("Error: 샘플 오류" + Environment.NewLine, errors.ToString());
            DialogueAgentComponent component = GameObject.Find("DialogueAgent").GetComponent<DialogueAgentComponent>();
            Assert.Same(component.agent, component.dialogueGraph.ownerAgent);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void LevelOutsideTheThreeLogsNothing()
        {
            DebugLogNode node = Graphs.New("debug").AddNode<DebugLogNode>();
            // Casting 3 gives a value past the three defined log levels.
            node.logType = (DebugLogNode.LogType)3;
            node.log = "nowhere";
            node.Execute();
            Assert.Empty(output.ToString());
            Assert.Empty(errors.ToString());
        }
    }
}
