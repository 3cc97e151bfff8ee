/*
 * Starts the assigned dialogue graph when the component starts, by creating an agent for it and
 * activating it.
 */
using UnityEngine;
namespace TAO.Dialogue
{
    public class DialogueAgentComponent : MonoBehaviour
    {
        public DialogueGraph dialogueGraph;
        public DialogueAgent agent;

        public void Start()
        {
            agent = new DialogueAgent();
            agent.SetTargetGraph(dialogueGraph);
            agent.Activate();
        }
    }
}
