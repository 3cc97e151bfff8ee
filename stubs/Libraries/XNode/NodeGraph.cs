// Stand-in for xNode's XNode.NodeGraph (the xNode package can't be had here).
using System.Collections.Generic;
using UnityEngine;

namespace XNode
{
    /// <summary>
    /// A graph asset: its nodes, which the editor would add; here code adds them.
    /// </summary>
    public abstract class NodeGraph : ScriptableObject
    {
        public List<Node> nodes = new List<Node>();

        public T AddNode<T>() where T : Node
        {
            T node = CreateInstance<T>();
            node.graph = this;
            nodes.Add(node);
            return node;
        }
    }
}
