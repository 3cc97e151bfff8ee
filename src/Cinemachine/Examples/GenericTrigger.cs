/*
 * Plays the PlayableDirector on this GameObject from the start when an object tagged Player enters
 * the trigger, and sets its playback time to 27 when that object leaves.
 */
using UnityEngine;
using UnityEngine.Playables;

namespace Cinemachine.Examples
{
    public class GenericTrigger : MonoBehaviour
    {
        public PlayableDirector timeline;

        void Start()
        {
            // Replaces any director set in the inspector with the one on this same GameObject.
            timeline = GetComponent<PlayableDirector>();
        }

        void OnTriggerExit(Collider c)
        {
            // 通过标签Tag与碰撞到对象的Tag对比
            if (c.gameObject.CompareTag("Player"))
            {
                timeline.time = 27;
            }
        }

        void OnTriggerEnter(Collider c)
        {
            if (c.gameObject.CompareTag("Player"))
            {
                // Stop before Play makes playback begin again instead of resuming where it was.
                timeline.Stop();
                timeline.Play();
            }
        }
    }
}
