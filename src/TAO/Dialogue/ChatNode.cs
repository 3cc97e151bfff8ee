/*
 * A dialogue graph node that shows one line of chat. On entry it hides the portrait interface if
 * no character name is set, fills the chat interface with the text for the current language, and
 * subscribes Permit to its click. A click then triggers every node linked to the output port. On
 * exit the chat interface is hidden, cleared and unsubscribed.
 */
using UnityEngine;
using UnityEngine.UI;
using XNode;

namespace TAO.Dialogue
{
    /// <summary>
    /// 用于描述一个聊天对话节点
    /// </summary>
    public class ChatNode : DialogueNode
    {
        [Input] public Connection input;
        [Output] public Connection output;

        // 对话内容
        public bool isRight;
        public string charName;
        public int number;
        [TextArea]
        public string[] text = new string[4];
        public Color txt_color = Color.white;

        public void Permit()
        {
            NodePort port = GetOutputPort("output");
            // 遍历当前端口的所有连线
            for (int i = 0; i < port.ConnectionCount; i++)
            {
                var connectionPort = port.GetConnection(i);
                dialogueGraph.TriggerNode(connectionPort.node as DialogueNode);
            }
        }

        public override void OnEnterNode()
        {
            if (string.IsNullOrEmpty(charName))
            {
                // 隐藏人物立绘
                PortraitInterface pi = SingletonMonoBehaviour<DialoguePanel>.instance.GetDialogueInterface<PortraitInterface>();
                pi.gameObject.SetActive(false);
            }
            // 获取对话的Interface
            ChatInterface ci = SingletonMonoBehaviour<DialoguePanel>.instance.GetDialogueInterface<ChatInterface>();
            ci.gameObject.SetActive(true);
            // The value from isLanguage is used directly as the index, so it must be less than the
            // length of text.
            ci.SetChat(text[GameSystem.Instance.isLanguage()], charName, isRight);
            ci.SetColor(txt_color);
            ci.permit += this.Permit;
        }

        public override void OnExitNode()
        {
            // 关闭对话的Interface
            ChatInterface ci = SingletonMonoBehaviour<DialoguePanel>.instance.GetDialogueInterface<ChatInterface>();
            ci.gameObject.SetActive(false);
            ci.SetChat(string.Empty, string.Empty, false);
            // Without this, a later click on the reused chat interface would still call Permit on
            // this node.
            ci.permit -= this.Permit;
        }
    }
}
