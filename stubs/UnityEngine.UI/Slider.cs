// Stand-in for UnityEngine.UI's Slider (the Unity engine can't be had here): its value stays within
// minValue..maxValue, as Unity keeps it; nothing is drawn.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        private float min = 0f;
        private float max = 1f;
        private float current;

        public float minValue
        {
            get { return min; }
            set { min = value; this.value = current; }
        }

        public float maxValue
        {
            get { return max; }
            set { max = value; this.value = current; }
        }

        public float value
        {
            get { return current; }
            set { current = value < min ? min : (value > max ? max : value); }
        }
    }
}
