/*
 * Starts the dialogue nodes wired to "output" and also runs side-effect execution nodes from extra
 * output ports named in executions. Entering runs Execute on those nodes, and exiting runs Exit on
 * the same nodes, so their effects are paired with this node's lifetime. GetValue returns the node
 * itself to anything reading its ports.
 */
using System.Collections.Generic;
using XNode;
namespace TAO.Dialogue
{
    [XNode.Node.NodeTint("#e8e8e8")]
    public class SequenceExecutionNode : DialogueNode
    {
        [XNode.Node.InputAttribute(XNode.Node.ShowBackingValue.Unconnected, XNode.Node.ConnectionType.Multiple)]
        public XNode.Node.Connection input;
        [XNode.Node.Output(XNode.Node.ShowBackingValue.Never, XNode.Node.ConnectionType.Multiple, connectionType = ConnectionType.Override
            , backingValue = XNode.Node.ShowBackingValue.Always)]
        public XNode.Node.Connection output;
        public List<string> executions = new List<string>();

        public override void OnEnterNode()
        {
            // Dialogue successors are triggered before any execution node runs.
            var outputPort = GetOutputPort("output");
            for (int i = 0; i < outputPort.ConnectionCount; i++)
            {
                var connectedPort = outputPort.GetConnection(i);
                dialogueGraph.TriggerNode(connectedPort.node as DialogueNode);
            }

            if (executions.Count != 0)
            {
                for (int i = 0; i < executions.Count; i++)
                {
                    // Each name in executions must match an output port on this node. A name with
                    // no matching port makes port null and throws on the next line.
                    var port = GetOutputPort(executions[i]);

                    for (int j = 0; j < port.ConnectionCount; j++)
                    {
                        var connectedPort = port.GetConnection(j);
                        ((TAO.NodeSystem.ExecutionNode)connectedPort.node).Execute();
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors OnEnterNode over the same ports and order, calling Exit so each executed node
        /// can undo or close its effect.
        /// </summary>
        public override void OnExitNode()
        {
            if (executions.Count != 0)
            {
                for (int i = 0; i < executions.Count; i++)
                {
                    var port = GetOutputPort(executions[i]);

                    for (int j = 0; j < port.ConnectionCount; j++)
                    {
                        var connectedPort = port.GetConnection(j);
                        ((TAO.NodeSystem.ExecutionNode)connectedPort.node).Exit();
                    }
                }
            }
        }
        /// <summary>
        /// Returns this node for any port, so a connected node reading a value receives the
        /// SequenceExecutionNode itself.
        /// </summary>
        public override object GetValue(NodePort port)
        {
            return this;
        }
    }
}
