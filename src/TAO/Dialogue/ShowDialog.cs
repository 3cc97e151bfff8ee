/*
 * Timeline-triggered dialogue. When enabled and no chat window is open, it pauses the current
 * timeline director, shows the graph at currentDialogcount, and registers itself as
 * TimelineManager's current dialogue object.
 */
using UnityEngine;

namespace TAO.Dialogue
{
    public class ShowDialog : MonoBehaviour
    {
        public DialogueGraph[] dialogueGraph;
        public int currentDialogcount;

        private GameObject isDialogue;

        private void Awake()
        {
            currentDialogcount = 0;

        }

        private void OnEnable()
        {
            if (isDialogue == null)
            {
                // GameObject.Find only finds active objects, so DialoguePanel must be active on
                // the first enable. The result is cached for later enables.
                isDialogue = GameObject.Find("DialoguePanel").transform.Find("DefaultChatInterface(Clone)").gameObject;                           
            }

            if (isDialogue.activeSelf == false)
            {
            

                // An out-of-range count logs an error and returns before the timeline is paused.
                if (currentDialogcount >= dialogueGraph.Length)
                {
                    Debug.LogError("dialogueGraph의 사이즈 초과 ," + transform.parent);
                    return;
                }
               
                TimelineManager.Instance.directors[TimelineManager.Instance.currentIndex].Pause();
                IngameDialogue.Instance.ShowDialogue(dialogueGraph[currentDialogcount]);
                TimelineManager.Instance.currentDialogObj = gameObject;
            }

        }
    }

}
