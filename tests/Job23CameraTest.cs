/*
 * Checks the Cinemachine example scripts in the samples scene. At start vcam1 is the live virtual
 * camera. Walking right through the timeline zone starts its PlayableDirector from the beginning
 * and plays it past 27 seconds. An ActivateCamOnPlay with no camera, and an untagged collider
 * crossing the zone, leave the paused timeline unchanged.
 */
using Cinemachine;
using Cinemachine.Examples;
using UnityEngine;
using UnityEngine.Playables;
using Xunit;

namespace Tests
{
    /// <summary>Job 23: the Cinemachine examples ActivateCamOnPlay and GenericTrigger (samples scene).</summary>
    public class Job23CameraTest : GameTest
    {
        static PlayableDirector Zone()
        {
            return GameObject.Find("TimelineZone").GetComponent<PlayableDirector>();
        }

        [Fact]
        public void CameraGoesOnTopAndWalkingThroughTheZoneDrivesTheTimeline()
        {
            SamplesScene();
            PlayableDirector director = Zone();
            Assert.Same(GameObject.Find("CM vcam1").GetComponent<CinemachineVirtualCamera>(), CinemachineVirtualCameraBase.Live);

            Engine.Run(1f);
            Do("down Canvas/btn_right");
            // Waits up to 3 seconds for the timeline time to fall back near zero, showing it was
            // started from the beginning.
            Assert.True(Engine.RunUntil(() => director.time < 0.1, 3f));
            Assert.Equal(PlayState.Playing, director.state);
            Assert.True(Engine.RunUntil(() => director.time >= 27, 3f));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void UntaggedBodyAndMissingCameraChangeNothing()
        {
            SamplesScene();
            new GameObject("Activate").AddComponent<ActivateCamOnPlay>();
            PlayableDirector director = Zone();
            Engine.Run(1f);
            // Pausing and recording the time means any trigger from the crate would change the
            // time or the state.
            director.Pause();
            double time = director.time;
            GameObject crate = new GameObject("Crate");
            crate.AddComponent<BoxCollider>();
            // The crate has a collider but no tag and no rigidbody. Across two frames it jumps
            // from x 3 to x -3 through the zone.
            crate.transform.position = new Vector3(3f, 0f, 0f);
            Engine.Frame();
            crate.transform.position = new Vector3(-3f, 0f, 0f);
            Engine.Frame();
            Assert.Equal(time, director.time);
            Assert.Equal(PlayState.Paused, director.state);
            Assert.Empty(Engine.Errors);
        }
    }
}
