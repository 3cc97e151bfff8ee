/*
 * Evaluates a list of boolean conditions when the dialogue flow reaches this node, then forwards
 * the trigger along the "pass" port if every condition returned true and along the "fail" port
 * otherwise. Each node connected to the chosen port is triggered in connection order.
 */
using UnityEngine;
using XNode;

namespace Dialogue
{
    [NodeTint("#CCCCFF")]
    public class Branch : DialogueBaseNode
    {
        [Input] public Connection input;
        public Condition[] conditions;
        bool success;
        [Output] public Connection pass;
        [Output] public Connection fail;

        // Called when triggered, the output node should react
        public override void Trigger()
        {
            bool success = true;
            // Stops at the first false condition, so later conditions are never invoked; an empty
            // array counts as a pass.
            for (int i = 0; i < conditions.Length; i++)
            {
                if (!conditions[i].Invoke())
                {
                    success = false;
                    break;
                }
            }

            NodePort p;

            if (success)
            {
                p = GetOutputPort("pass");
            }
            else
            {
                p = GetOutputPort("fail");
            }

            if (p == null)
            {
                return;
            }

            for (int i = 0; i < p.ConnectionCount; i++)
            {
                NodePort connection = p.GetConnection(i);
                (connection.node as DialogueBaseNode).Trigger();
            }
        }
    }
}
