/*
 * Base for graph dialogue nodes. It gives typed access to the owning graph and empty enter, exit
 * and trigger hooks.
 */
using XNode;

namespace TAO.Dialogue
{
    public abstract class DialogueNode : Node
    {
        public DialogueGraph dialogueGraph => (DialogueGraph)this.graph;
        public virtual void Trigger()
        {

        }

        public virtual void OnEnterNode()
        {

        }
        public virtual void OnExitNode()
        {

        }
    }
}
