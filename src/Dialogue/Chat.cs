using System.Collections.Generic;
using UnityEngine;
using XNode;

namespace Dialogue
{
    [NodeTint("#CCFFCC")]
    public class Chat : DialogueBaseNode
    {
        [Input] public Connection input;
        // One dynamic output port per answer, named "answers 0", "answers 1", ...
        public List<string> answers = new List<string>();

        // Becomes the graph's current chat
        public override void Trigger()
        {
            (graph as DialogueGraph).current = this;
        }

        /// <summary>
        /// Triggers every node wired to answer i's port, in connection order; an answer without a
        /// port triggers nothing.
        /// </summary>
        public void AnswerQuestion(int i)
        {
            NodePort p = GetOutputPort("answers " + i);
            if (p == null)
            {
                return;
            }
            for (int j = 0; j < p.ConnectionCount; j++)
            {
                NodePort connection = p.GetConnection(j);
                (connection.node as DialogueBaseNode).Trigger();
            }
        }
    }
}
