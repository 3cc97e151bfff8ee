// Stand-in for xNode's XNode.Node (the xNode package can't be had here).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace XNode
{
    /// <summary>
    /// A node of a graph. Its ports are made from its fields that carry [Input] or [Output], the
    /// first time any port is asked for, plus the dynamic ones added in code.
    /// </summary>
    public abstract class Node : ScriptableObject
    {
        public enum ShowBackingValue { Never, Unconnected, Always }

        public enum ConnectionType { Multiple, Override }

        public NodeGraph graph;

        private List<NodePort> ports;

        private List<NodePort> PortList
        {
            get
            {
                if (ports == null)
                {
                    ports = new List<NodePort>();
                    // Most derived first, so a field that hides a base field gives the port.
                    for (Type type = GetType(); type != null && type != typeof(Node); type = type.BaseType)
                    {
                        foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                        {
                            if (ports.Exists(p => p.fieldName == field.Name))
                                continue;
                            InputAttribute input = field.GetCustomAttribute<InputAttribute>();
                            OutputAttribute output = field.GetCustomAttribute<OutputAttribute>();
                            if (input != null)
                                ports.Add(new NodePort(field.Name, NodePort.IO.Input, input.connectionType, this));
                            else if (output != null)
                                ports.Add(new NodePort(field.Name, NodePort.IO.Output, output.connectionType, this));
                        }
                    }
                }
                return ports;
            }
        }

        public IEnumerable<NodePort> Inputs
        {
            get { return PortList.FindAll(p => p.direction == NodePort.IO.Input); }
        }

        private NodePort GetPort(string fieldName)
        {
            return PortList.Find(p => p.fieldName == fieldName);
        }

        /// <summary>The input port of that name, or null.</summary>
        public NodePort GetInputPort(string fieldName)
        {
            NodePort port = GetPort(fieldName);
            return port != null && port.direction == NodePort.IO.Input ? port : null;
        }

        /// <summary>The output port of that name, or null.</summary>
        public NodePort GetOutputPort(string fieldName)
        {
            NodePort port = GetPort(fieldName);
            return port != null && port.direction == NodePort.IO.Output ? port : null;
        }

        /// <summary>
        /// Adds an output port named fieldName that no field backs, e.g. "answers 0" of a Chat or a
        /// choice's portName of a ChoiceNode. type is the value type the port carries.
        /// </summary>
        public NodePort AddDynamicOutput(Type type, ConnectionType connectionType = ConnectionType.Multiple, string fieldName = null)
        {
            if (fieldName == null)
                fieldName = "dynamicOutput_" + PortList.Count;
            NodePort port = new NodePort(fieldName, NodePort.IO.Output, connectionType, this);
            PortList.Add(port);
            return port;
        }

        /// <summary>The value this node gives through one of its output ports.</summary>
        public virtual object GetValue(NodePort port)
        {
            return null;
        }

        [AttributeUsage(AttributeTargets.Field)]
        public class InputAttribute : Attribute
        {
            public ConnectionType connectionType;

            public InputAttribute(ShowBackingValue backingValue = ShowBackingValue.Unconnected, ConnectionType connectionType = ConnectionType.Multiple)
            {
                this.connectionType = connectionType;
            }
        }

        [AttributeUsage(AttributeTargets.Field)]
        public class OutputAttribute : Attribute
        {
            public ShowBackingValue backingValue;
            public ConnectionType connectionType;

            public OutputAttribute(ShowBackingValue backingValue = ShowBackingValue.Never, ConnectionType connectionType = ConnectionType.Multiple)
            {
                this.backingValue = backingValue;
                this.connectionType = connectionType;
            }
        }

        /// <summary>The colour of the node in the graph editor, as "#RRGGBB".</summary>
        [AttributeUsage(AttributeTargets.Class)]
        public class NodeTintAttribute : Attribute
        {
            public NodeTintAttribute(string hex)
            {
            }
        }

        /// <summary>The value type of a plain link between two nodes; it carries no data.</summary>
        [Serializable]
        public class Connection
        {
        }
    }
}
