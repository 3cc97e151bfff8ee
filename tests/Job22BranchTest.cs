/*
 * Checks the Dialogue graph. Restart moves to the start chat, AnswerQuestion follows the chosen
 * answer's port, and Branch.Trigger moves to pass only when every condition holds. Conditions are
 * checked in order, and checking stops at the first false one. Test graphs are built in code with
 * Chat, Link, Check and Branch on a fresh DialogueGraph.
 */
using Dialogue;
using UnityEngine;
using Xunit;
using XNode;

namespace Tests
{
    /// <summary>Job 22: branching dialogue of namespace Dialogue (Restart, AnswerQuestion, Branch.Trigger; samples scene).</summary>
    public class Job22BranchTest : GameTest
    {
        /// <summary>A condition's target, as a scene object with a check method set in the inspector.</summary>
        public class Gate : MonoBehaviour
        {
            public bool open;
            /// <summary>
            /// Counts IsOpen calls so a test can see which conditions were evaluated.
            /// </summary>
            public int asked;

            public bool IsOpen()
            {
                asked++;
                return open;
            }
        }

        readonly DialogueGraph graph;

        /// <summary>
        /// The constructor runs once per test, so no test sees another test's nodes.
        /// </summary>
        public Job22BranchTest()
        {
            graph = ScriptableObject.CreateInstance<DialogueGraph>();
        }

        Chat Chat(int answers)
        {
            Chat chat = graph.AddNode<Chat>();
            for (int i = 0; i < answers; i++)
            {
                chat.answers.Add("대답 " + i);
                // Each answer gets a text and a dynamic output named "answers i". Link and
                // AnswerQuestion reach the answer's target through that port name.
                chat.AddDynamicOutput(typeof(Node.Connection), Node.ConnectionType.Multiple, "answers " + i);
            }
            return chat;
        }

        static void Link(Node from, string port, Node to)
        {
            // Output ports connect to the target node's port named "input".
            from.GetOutputPort(port).Connect(to.GetInputPort("input"));
        }

        static Condition Check(Gate gate)
        {
            // The condition calls IsOpen by name on the Gate.
            return new Condition { target = gate, methodName = "IsOpen" };
        }

        Branch Branch(Chat pass, Chat fail, params Condition[] conditions)
        {
            Branch branch = graph.AddNode<Branch>();
            branch.conditions = conditions;
            Link(branch, "pass", pass);
            Link(branch, "fail", fail);
            return branch;
        }

        [Fact]
        public void StartChatAnswersAndBranchBySampleCondition()
        {
            SamplesScene();
            DialogueGraph talk = Resources.Load<DialogueGraph>("SampleTalk");
            Do("call SampleTalk DialogueGraph.Restart");
            Assert.Equal("start", talk.current.name);
            Do("call SampleTalk DialogueGraph.AnswerQuestion 0");
            Assert.Equal("reply", talk.current.name);

            Do("call SampleTalk DialogueGraph.Restart");
            Do("call SampleTalk DialogueGraph.AnswerQuestion 1");
            Assert.Equal("fail", talk.current.name);
            // Holding the right button turns the sample condition's outcome from fail to pass.
            Do("down Canvas/btn_right");
            Do("call SampleTalk DialogueGraph.Restart");
            Do("call SampleTalk DialogueGraph.AnswerQuestion 1");
            Assert.Equal("pass", talk.current.name);
        }

        [Fact]
        public void BranchPassesOnlyWhenEveryConditionHolds()
        {
            Gate first = new GameObject("first").AddComponent<Gate>();
            Gate second = new GameObject("second").AddComponent<Gate>();
            second.open = true;
            Chat pass = Chat(0), fail = Chat(0);
            Branch branch = Branch(pass, fail, Check(first), Check(second));

            branch.Trigger();
            Assert.Same(fail, graph.current);
            // The first gate is closed, so the second is never asked.
            Assert.Equal(0, second.asked);

            first.open = true;
            branch.Trigger();
            Assert.Same(pass, graph.current);

            graph.current = null;
            // A branch with no conditions goes to pass.
            Branch(pass, fail).Trigger();
            Assert.Same(pass, graph.current);
        }

        [Fact]
        public void NoStartChatAndAnswerWithoutPortLeaveNothingToGoOn()
        {
            Chat start = Chat(1);
            Link(start, "answers 0", start);
            // No chat is marked as the start here, so Restart leaves current null.
            graph.Restart();
            Assert.Null(graph.current);

            graph.current = start;
            // Answer 3 has no port, so current stays on start and is returned.
            Assert.Same(start, graph.AnswerQuestion(3));
        }
    }
}
