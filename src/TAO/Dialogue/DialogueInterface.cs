/*
 * Abstract base for the dialogue UI components that DialoguePanel clones and looks up by concrete
 * type.
 */
using UnityEngine;

namespace TAO.Dialogue
{
    public abstract class DialogueInterface : MonoBehaviour
    {
        private DialogueNode dialogueNode;

        public void SetActiveInterface(bool act) { }

        /// <summary>激活后触发的事件</summary>
        protected virtual void OnActivate() { }
        protected virtual void OnDeactivate() { }
    }
}
