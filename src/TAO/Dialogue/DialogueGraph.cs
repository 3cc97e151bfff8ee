/*
 * A node graph asset that tracks the current dialogue node. TriggerNode moves from one node to the
 * next by calling OnExitNode on the old node before OnEnterNode on the new one.
 */
using System;
using UnityEngine;
using XNode;

namespace TAO.Dialogue
{
    /// <summary>
    /// 用于描述一个对话图
    /// </summary>
    [CreateAssetMenu(menuName = "TheAbnormalOne/Dialogue/Graph", order = 1)]
    public class DialogueGraph : NodeGraph
    {
        /// <summary>
        /// Null means no node has been entered yet, so the first TriggerNode skips the exit call.
        /// </summary>
        [NonSerialized]
        private DialogueNode currentNode;

        public DialogueAgent ownerAgent;

        public EntryNode GetEntryNode()
        {
            // Returns the first EntryNode among the graph's nodes, or null if there is none.
            return nodes.Find(node => node is EntryNode) as EntryNode;
        }

        public void SetAgent(DialogueAgent agent)
        {
            ownerAgent = agent;
        }

        public void TriggerNode(DialogueNode node)
        {
            // 离开当前Node，发送离开Node的事件
            if (currentNode != null)
                currentNode.OnExitNode();
            currentNode = node;
            // The node must not be null, because OnEnterNode is called on it.
            currentNode.OnEnterNode();
        }
    }
}
