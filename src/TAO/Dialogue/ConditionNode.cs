/*
 * Branches the dialogue on a list of boolean callbacks. Every connected node on "pass" is
 * triggered if all conditions return true; otherwise the nodes on "fail" are triggered.
 */
using XNode;
namespace TAO.Dialogue
{
    [Node.NodeTint("#CCCCFF")]
    public class ConditionNode : DialogueNode
    {
        [Input] public Connection input;
        public Condition[] conditions;
        [Output] public Connection pass;
        [Output] public Connection fail;

        bool success = false;

        public override void OnEnterNode()
        {
            bool isValid = true;
            // Stops at the first false result, so later callbacks are not invoked. An empty array
            // counts as passing.
            for (int i = 0; i < conditions.Length; i++)
            {
                if (conditions[i].Invoke() == false)
                {
                    isValid = false;
                    break;
                }
            }

            NodePort port;
            if (isValid)
            {
                port = GetOutputPort("pass");
            }
            else
            {
                port = GetOutputPort("fail");
            }
            // If the port lookup returns null, nothing is triggered and the dialogue stops here.
            if (port == null)
                return;

            for (int i = 0; i < port.ConnectionCount; i++)
            {
                var connectedPort = port.GetConnection(i);
                dialogueGraph.TriggerNode(connectedPort.node as DialogueNode);
            }
        }
        public override void OnExitNode()
        {

        }
    }
    [System.Serializable]
    public class Condition : SerializableCallback<bool>
    {

    }

}
