/*
 * Starting node of a dialogue graph, with one output whose connected nodes are started. Its two
 * entry points differ in how they start them.
 */
using XNode;
namespace TAO.Dialogue
{
    [Node.NodeTint("#27d82c")]
    public class EntryNode : DialogueNode
    {
        [Output] public Connection output;

        /// <summary>
        /// Calls Trigger directly on each connected node, bypassing the graph's TriggerNode.
        /// </summary>
        public override void Trigger()
        {
            var outputPort = GetOutputPort("output");
            for (int i = 0; i < outputPort.ConnectionCount; i++)
            {
                var connectedPort = outputPort.GetConnection(i);
                (connectedPort.node as DialogueNode).Trigger();
            }


        }
        /// <summary>
        /// Routes each connected node through dialogueGraph.TriggerNode, so the graph handles the
        /// transition.
        /// </summary>
        public override void OnEnterNode()
        {
            var outputPort = GetOutputPort("output");
            for (int i = 0; i < outputPort.ConnectionCount; i++)
            {
                var connectedPort = outputPort.GetConnection(i);
                dialogueGraph.TriggerNode(connectedPort.node as DialogueNode);
            }
        }

        public override void OnExitNode()
        {

        }
    }
}
