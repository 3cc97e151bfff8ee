/*
 * Shows a line of dialogue and a set of choice buttons, then continues the graph along whichever
 * choice the player picks. OnEnterNode fills the chat panel and adds one button per entry in
 * choices. Each button calls Permit with its own index. Permit triggers every node wired to that
 * choice's named output port. OnExitNode clears the chat panel and removes the buttons, so the
 * next node starts with an empty panel. Text is picked from the three-entry arrays by the index
 * GameSystem returns.
 */
using System.Collections.Generic;

using UnityEngine;

namespace TAO.Dialogue
{
    public class ChoiceNode : DialogueNode
    {
        [Input] public Connection input;
        public bool isRight;
        public string charName;
        public Color txt_color = Color.white;
        [TextArea]
        public string[] text = new string[3];
        public List<Choice> choices = new List<Choice>();
        [System.Serializable]
        public class Choice
        {
            public string portName;
            [TextArea]
            public string[] text = new string[3];
        }

        /// <summary>
        /// Looks up the output port named by the chosen entry and hands each connected node to the
        /// graph. An index past the end is ignored: with two choices, Permit(2) returns at the
        /// guard.
        /// </summary>
        public void Permit(int choosen)
        {
            // Also covers an empty list, where any index would be out of range.
            if (choices.Count == 0 || choices.Count <= choosen)
                return;

            var port = GetOutputPort(choices[choosen].portName);

            for (int i = 0; i < port.ConnectionCount; i++)
            {
                var connectedPort = port.GetConnection(i);
                dialogueGraph.TriggerNode(connectedPort.node as DialogueNode);
            }
        }
        public override void OnEnterNode()
        {
            if (!string.IsNullOrEmpty(charName))
            {
                // The charName "empty" shows the text with an empty speaker name and the left-side
                // layout. isRight is ignored in that case.
                if (charName == "empty")
                {
                    var intf = SingletonMonoBehaviour<DialoguePanel>.instance.GetDialogueInterface<ChatInterface>();
                    intf.gameObject.SetActive(true);
                    intf.SetChat(text[GameSystem.Instance.isLanguage()], string.Empty, false);
                    intf.SetColor(txt_color);
                }
                else
                {
                    var intf = SingletonMonoBehaviour<DialoguePanel>.instance.GetDialogueInterface<ChatInterface>();
                    intf.gameObject.SetActive(true);
                    intf.SetChat(text[GameSystem.Instance.isLanguage()], charName, isRight);
                    intf.SetColor(txt_color);
                }


            }
            else
            {
                // With no charName set, the chat panel is not shown here; only the portrait
                // interface is hidden.
                var intf = SingletonMonoBehaviour<DialoguePanel>.instance.GetDialogueInterface<PortraitInterface>();
                intf.gameObject.SetActive(false);
            }
            var choiceInterface = SingletonMonoBehaviour<DialoguePanel>.instance.GetDialogueInterface<ChoiceInterface>();
            choiceInterface.gameObject.SetActive(true);

            for (int i = 0; i < choices.Count; i++)
            {
                // Copies the loop variable so each lambda keeps its own index. Capturing i
                // directly would make every button call Permit(choices.Count), which the guard
                // rejects.
                int choiceIndex = i;
                System.Action permit = () => { Permit(choiceIndex); };
                choiceInterface.AddButton(choices[i].text[GameSystem.Instance.isLanguage()], permit);
            }
        }
        /// <summary>
        /// Clears the chat text after hiding it, so stale text never shows on the next activation.
        /// CleanUp removes the buttons that OnEnterNode added.
        /// </summary>
        public override void OnExitNode()
        {
            var intf = SingletonMonoBehaviour<DialoguePanel>.instance.GetDialogueInterface<ChatInterface>();
            intf.gameObject.SetActive(false);
            intf.SetChat(string.Empty, string.Empty, false);

            var choiceInterface = SingletonMonoBehaviour<DialoguePanel>.instance.GetDialogueInterface<ChoiceInterface>();
            choiceInterface.CleanUp();
            choiceInterface.gameObject.SetActive(false);

        }
    }
}
