using System.Reflection;
using Cinemachine;
using Cinemachine.Examples;
using UnityEngine;
using UnityEngine.Playables;
using Xunit;

namespace Tests
{
    /// <summary>Job 23: the Cinemachine examples ActivateCamOnPlay and GenericTrigger.</summary>
    public class Job23CameraTest : GameTest
    {
        static CinemachineVirtualCamera Cam(string name)
        {
            return new GameObject(name).AddComponent<CinemachineVirtualCamera>();
        }

        static GenericTrigger Trigger()
        {
            GameObject go = new GameObject("Trigger");
            PlayableDirector director = go.AddComponent<PlayableDirector>();
            director.duration = 40;
            return go.AddComponent<GenericTrigger>();
        }

        static Collider Body(string tag)
        {
            GameObject go = new GameObject(tag);
            go.tag = tag;
            return go.AddComponent<Collider>();
        }

        // What the 3D physics sends to the trigger's object (there is no 3D physics here).
        static void Send(GenericTrigger trigger, string message, Collider other)
        {
            typeof(GenericTrigger).GetMethod(message, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(trigger, new object[] { other });
        }

        [Fact]
        public void CameraGoesOnTopAndTriggerDrivesTheTimeline()
        {
            CinemachineVirtualCamera first = Cam("CM first");
            Cam("CM second");
            new GameObject("Activate").AddComponent<ActivateCamOnPlay>().vcam = first;
            GenericTrigger trigger = Trigger();
            PlayableDirector director = trigger.GetComponent<PlayableDirector>();
            Collider player = Body("Player");
            Engine.Frame();
            Assert.Same(first, CinemachineVirtualCameraBase.Live);

            director.Play();
            Engine.Run(1f);
            Send(trigger, "OnTriggerEnter", player);
            Assert.Equal(0, director.time);
            Assert.Equal(PlayState.Playing, director.state);

            Send(trigger, "OnTriggerExit", player);
            Assert.Equal(27, director.time);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void NothingToActOnIsLeftAlone()
        {
            new GameObject("Activate").AddComponent<ActivateCamOnPlay>();
            GenericTrigger trigger = Trigger();
            PlayableDirector director = trigger.GetComponent<PlayableDirector>();
            Engine.Frame();
            Assert.Empty(Engine.Errors);

            director.Play();
            Engine.Run(1f);
            double time = director.time;
            Collider other = Body("Untagged");
            Send(trigger, "OnTriggerEnter", other);
            Send(trigger, "OnTriggerExit", other);
            Assert.Equal(time, director.time);
        }
    }
}
