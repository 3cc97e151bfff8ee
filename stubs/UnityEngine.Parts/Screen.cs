// Stand-in for UnityEngine's Screen (the Unity engine can't be had here): there is no window, so
// SetResolution does nothing.
namespace UnityEngine
{
    public static class Screen
    {
        public static void SetResolution(int width, int height, bool fullscreen)
        {
        }
    }
}
