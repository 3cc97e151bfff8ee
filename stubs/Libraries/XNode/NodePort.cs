// Stand-in for xNode's XNode.NodePort (the xNode package can't be had here).
using System;
using System.Collections.Generic;

namespace XNode
{
    /// <summary>
    /// One input or output of a node and the ports it is linked to. A link is kept on both ends.
    /// </summary>
    public class NodePort
    {
        public enum IO { Input, Output }

        public readonly string fieldName;
        public readonly IO direction;
        private readonly Node.ConnectionType connectionType;
        public readonly Node node;

        private readonly List<NodePort> connections = new List<NodePort>();

        internal NodePort(string fieldName, IO direction, Node.ConnectionType connectionType, Node node)
        {
            this.fieldName = fieldName;
            this.direction = direction;
            this.connectionType = connectionType;
            this.node = node;
        }

        public bool IsConnected
        {
            get { return connections.Count != 0; }
        }

        public int ConnectionCount
        {
            get { return connections.Count; }
        }

        /// <summary>The i-th linked port, in the order the links were made.</summary>
        public NodePort GetConnection(int i)
        {
            return connections[i];
        }

        /// <summary>
        /// Links this port and an opposite one. A port whose connection type is Override drops its
        /// old links first.
        /// </summary>
        public void Connect(NodePort port)
        {
            if (port.direction == direction)
                throw new ArgumentException("Cannot connect two " + direction + " ports");
            if (connections.Contains(port))
                return;
            if (connectionType == Node.ConnectionType.Override)
                ClearConnections();
            if (port.connectionType == Node.ConnectionType.Override)
                port.ClearConnections();
            connections.Add(port);
            port.connections.Add(this);
        }

        private void ClearConnections()
        {
            foreach (NodePort other in connections)
                other.connections.Remove(this);
            connections.Clear();
        }
    }
}
