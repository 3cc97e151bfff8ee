using XNode;

namespace Dialogue
{
    /// <summary>
    /// Base of the nodes in a Dialogue.DialogueGraph; a node reacts when it is triggered.
    /// </summary>
    public abstract class DialogueBaseNode : Node
    {
        public abstract void Trigger();
    }
}
