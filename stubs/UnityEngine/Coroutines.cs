// Stand-in for Unity's coroutine scheduler, Coroutine, WaitForSeconds, WaitUntil, WaitForEndOfFrame and AsyncOperation (the Unity engine can't be had here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal float resumeAt;
        internal int yieldFrame;
        internal int yieldPhase;
        internal bool done;
        internal Coroutine waiter;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    /// <summary>
    /// Offers only isDone, whereas Unity's AsyncOperation also exposes progress, priority and
    /// allowSceneActivation.
    /// </summary>
    public class AsyncOperation
    {
        internal int sceneIndex;
        internal int readyFrame;
        public bool isDone { get; internal set; }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();
        static int phase;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (Object.IsNull(owner) || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (Object.IsNull(owner) ? "" : owner.name) + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            running.Add(co);
            Advance(co);
            return co;
        }

        // Runs the coroutine to its next yield and records what it waits for.
        static void Advance(Coroutine co)
        {
            while (true)
            {
                if (co.done) return;
                bool more;
                try { more = co.routine.MoveNext(); }
                catch (Exception e)
                {
                    Engine.Report(e);
                    End(co);
                    return;
                }
                if (co.done) return;
                if (!more)
                {
                    End(co);
                    Coroutine parent = co.waiter;
                    if (parent != null && !parent.done && parent.waitFor == co)
                    {
                        parent.waitFor = null;
                        Advance(parent);
                    }
                    return;
                }
                object y = co.routine.Current;
                co.waitFor = y;
                co.yieldFrame = Time.frameCount;
                co.yieldPhase = phase;
                if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                else if (y is IEnumerator)
                {
                    Coroutine child = Start(co.owner, (IEnumerator)y);
                    co.waitFor = child;
                    y = child;
                }
                Coroutine waited = y as Coroutine;
                if (waited != null)
                {
                    if (waited.done) continue;
                    waited.waiter = co;
                }
                return;
            }
        }

        static void End(Coroutine co)
        {
            co.done = true;
            running.Remove(co);
        }

        // One pass over the running coroutines: the update pass, or the end-of-frame pass.
        internal static void Resume(bool endOfFrame)
        {
            phase++;
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done) continue;
                if (Object.IsNull(co.owner) || !co.owner.gameObject.activeInHierarchy) { End(co); continue; }
                object w = co.waitFor;
                bool ready;
                if (endOfFrame) ready = w is WaitForEndOfFrame && co.yieldPhase < phase;
                else if (co.yieldFrame >= Time.frameCount || w is WaitForEndOfFrame || w is Coroutine) ready = false;
                else if (w is WaitForSeconds) ready = Time.time + 1e-4f >= co.resumeAt;
                else if (w is WaitUntil) ready = ((WaitUntil)w).predicate();
                else ready = true;
                if (ready) Advance(co);
            }
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine, Coroutine handle)
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (!ReferenceEquals(co.owner, owner)) continue;
                if ((routine != null && co.routine == routine) || (handle != null && co == handle))
                    End(co);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in running.ToArray())
                if (ReferenceEquals(co.owner, owner)) End(co);
        }

        internal static void Clear()
        {
            foreach (Coroutine co in running) co.done = true;
            running.Clear();
        }
    }
}
