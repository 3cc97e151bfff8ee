/*
 * Hides the portraits, runs a timed fade through UImanager using the hour field, then triggers the
 * nodes on "output" when the fade reports it has ended.
 */
using UnityEngine;
using XNode;
namespace TAO.Dialogue
{
    /// <summary>
    /// 재워주는 노드
    /// </summary>
    public class FadeInAndOutWithTime : DialogueNode
    {
        [Input] public Connection input;
        [Output] public Connection output;
        public int hour = 0;

        public void EndFade()
        {
            var outputPort = GetOutputPort("output");
            for (int i = 0; i < outputPort.ConnectionCount; i++)
            {
                var connectedPort = outputPort.GetConnection(i);
                dialogueGraph.TriggerNode(connectedPort.node as DialogueNode);
            }
        }

        public override void OnEnterNode()
        {
            var intf = SingletonMonoBehaviour<DialoguePanel>.instance.GetDialogueInterface<PortraitInterface>();
            intf.gameObject.SetActive(false);

            UImanager.Instance.FadeInAndOutWithTime(hour);
            // EndFade stays subscribed until the graph exits this node. Without the removal in
            // OnExitNode, later fades would trigger this node's successors again.
            UImanager.Instance.endFade += EndFade;
        }

        public override void OnExitNode()
        {
            UImanager.Instance.endFade -= EndFade;
        }
    }
}
