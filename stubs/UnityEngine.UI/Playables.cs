// Stand-in for UnityEngine.Playables' PlayableDirector, PlayState and DirectorWrapMode (the Unity engine
// can't be had here). A timeline's tracks and clips are made in the editor and can't be authored here,
// so the host gives the director its length (`duration`) and the moments its clips act
// (`AddClipEvent`). While playing, `time` runs by Time.deltaTime each frame; clip events fire once when
// the time reaches them; at the end the director stops (wrap None) or holds (Hold).
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public enum PlayState
    {
        Paused = 0,
        Playing = 1
    }

    public enum DirectorWrapMode
    {
        Hold = 0,
        None = 2
    }

    public class PlayableDirector : Behaviour
    {
        private class ClipEvent
        {
            public double at;
            public Action action;
            public bool fired;
        }

        private readonly List<ClipEvent> clipEvents = new List<ClipEvent>();
        private double current;
        private bool started;

        public PlayState state { get; private set; } = PlayState.Paused;
        public DirectorWrapMode extrapolationMode { get; set; } = DirectorWrapMode.None;

        // Stand-in: settable, as the timeline asset that would give the length can't be made here.
        public double duration { get; set; }

        public event Action<PlayableDirector> stopped;

        // Moving the time skips the clip events before it and re-arms those from it on.
        public double time
        {
            get { return current; }
            set
            {
                current = value;
                foreach (ClipEvent e in clipEvents)
                    e.fired = e.at < value;
            }
        }

        // Stand-in only: what a clip of the timeline does at `at` seconds (e.g. an activation clip's
        // SetActive, or a dialogue clip's call).
        public void AddClipEvent(double at, Action action)
        {
            int i = clipEvents.Count;
            while (i > 0 && clipEvents[i - 1].at > at)
                i--;
            clipEvents.Insert(i, new ClipEvent { at = at, action = action, fired = at < current });
        }

        // Starts from 0 when stopped; goes on from the paused time when paused.
        public void Play()
        {
            if (!started)
            {
                started = true;
                time = 0;
            }
            state = PlayState.Playing;
        }

        public void Pause()
        {
            if (state == PlayState.Playing)
                state = PlayState.Paused;
        }

        public void Stop()
        {
            if (!started)
                return;
            started = false;
            state = PlayState.Paused;
            time = 0;
            if (stopped != null)
                stopped(this);
        }

        private void Update()
        {
            if (state != PlayState.Playing)
                return;
            current += Time.deltaTime;
            FireDue();
            if (state != PlayState.Playing || current < duration)
                return;
            if (extrapolationMode == DirectorWrapMode.Hold)
                current = duration;
            else
                Stop();
        }

        // Fires the due events in time order; one that pauses or stops the director holds back the rest.
        private void FireDue()
        {
            foreach (ClipEvent e in clipEvents.ToArray())
            {
                if (state != PlayState.Playing)
                    return;
                if (!e.fired && e.at <= current)
                {
                    e.fired = true;
                    e.action();
                }
            }
        }
    }
}
