/*
 * An asset that holds the chat, choice and portrait interface prefabs.
 * GetAllDialogueNodeInterfaces returns the assigned ones in that fixed order and skips any that
 * are empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TAO.Dialogue
{
    [CreateAssetMenu(menuName = "TheAbnormalOne/Dialogue/InterfaceSet")]
    public class DialogueInterfaceSet : ScriptableObject
    {
        public ChatInterface chatInterface;
        public ChoiceInterface choiceInterface;
        public PortraitInterface portraitInterface;

        public List<DialogueInterface> GetAllDialogueNodeInterfaces()
        {
            // A new list is built on each call, so callers can change it without affecting the
            // set.
            var list = new List<DialogueInterface>();
            if (chatInterface != null) list.Add(chatInterface);
            if (choiceInterface != null) list.Add(choiceInterface);
            if (portraitInterface != null) list.Add(portraitInterface);
            return list;
        }
    }
}
