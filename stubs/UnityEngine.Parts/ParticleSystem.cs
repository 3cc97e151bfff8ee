// Stand-in for UnityEngine's ParticleSystem and ParticleSystemRenderer (the Unity engine can't be had
// here): no particles; Play/Stop and the cycle timing are kept. A playing system with `main.loop` off
// stops at the end of its current cycle of 5 seconds (Unity's default duration; scaled time).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        // Views onto the system, as in Unity: `var main = ps.main; main.loop = false;` changes the system.
        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public bool loop
            {
                get { return system.looping; }
                set { system.SetLoop(value); }
            }
        }

        public struct ShapeModule
        {
            private readonly ParticleSystem system;

            internal ShapeModule(ParticleSystem system)
            {
                this.system = system;
            }

            public Vector3 scale
            {
                get { return system.shapeScale; }
                set { system.shapeScale = value; }
            }
        }

        private bool looping = true;
        private float cycle = 5f;
        private Vector3 shapeScale = new Vector3(1f, 1f, 1f);
        private bool playing;
        private float playStart;
        private float playEnd;

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public ShapeModule shape
        {
            get { return new ShapeModule(this); }
        }

        public bool isPlaying
        {
            get { return playing && Time.time < playEnd; }
        }

        public void Play()
        {
            if (isPlaying)
                return;
            playing = true;
            playStart = Time.time;
            playEnd = looping ? float.PositiveInfinity : playStart + cycle;
        }

        public void Stop()
        {
            playing = false;
        }

        private void SetLoop(bool value)
        {
            if (isPlaying)
            {
                if (value)
                    playEnd = float.PositiveInfinity;
                else
                {
                    // ends with the cycle under way (a full one if it has only just begun)
                    double cycles = System.Math.Max(1.0, System.Math.Ceiling((Time.time - playStart) / cycle));
                    playEnd = playStart + (float)cycles * cycle;
                }
            }
            looping = value;
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
    }
}
