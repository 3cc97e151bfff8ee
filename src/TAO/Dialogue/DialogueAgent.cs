/*
 * Holds the graph and node an agent is running, and starts a graph at its entry node.
 */
using UnityEngine;
namespace TAO.Dialogue
{
    public class DialogueAgent
    {
        public DialogueGraph handlingGraph;
        public DialogueNode handlingNode;


        /// <summary>
        /// Must be called before Activate, which reads handlingGraph. It also registers this agent
        /// with the graph.
        /// </summary>
        public void SetTargetGraph(DialogueGraph target)
        {
            handlingGraph = target;
            target.SetAgent(this);
        }


        public void Activate()
        {
            var node = handlingGraph.GetEntryNode();

            handlingGraph.TriggerNode(node);
        }
    }
}
