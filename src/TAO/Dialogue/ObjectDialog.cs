/*
 * Chooses which dialogue an object plays. Scripted graphs come in index order; once
 * currentDialogIndex reaches their count, a default graph is picked by the object's ObjectState.
 */
using UnityEngine;

namespace TAO.Dialogue
{
    public class ObjectDialog : MonoBehaviour
    {
        public DialogueGraph[] dialogueGraph;
        public DialogueGraph[] dialogueDefault;
        public DialogueGraph exitDialog;

        public int currentDialogIndex;

        public void ChangeDilaogIndex(int index)
        {
            // The index is not bounds-checked; any value at or beyond the array length selects a
            // default dialogue.
            currentDialogIndex = index;
        }

        public void ShowExitDialog()
        {
            IngameDialogue.Instance.ShowDialogue(exitDialog);
        }

        public DialogueGraph GetDialogGraph()
        {
            if (currentDialogIndex >= dialogueGraph.Length)
            {
                // The ObjectState subclass chooses the default: index 0 in the base class, or a
                // random index in the sofa and door states.
                return dialogueDefault[GetComponent<ObjectState>().GetDefaultDialogueIndex()];
            }
            return dialogueGraph[currentDialogIndex];
        }
    }
}
