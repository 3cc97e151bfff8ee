/*
 * Dialogue graph asset that tracks the current Chat node: Restart picks the first Chat whose
 * inputs are all unconnected, and AnswerQuestion forwards the choice to that node.
 */
using System.Linq;
using UnityEngine;
using XNode;

namespace Dialogue
{
    [CreateAssetMenu(menuName = "Dialogue/Graph")]
    public class DialogueGraph : NodeGraph
    {
        [HideInInspector] public Chat current;

        public void Restart()
        {
            current = nodes.Find(x => x is Chat && x.Inputs.All(y => !y.IsConnected)) as Chat;
        }

        public Chat AnswerQuestion(int i)
        {
            current.AnswerQuestion(i);
            return current;
        }
    }
}
