// Stand-in for UnityEngine.SceneManagement (the Unity engine can't be had here): scenes are the builders the host registered.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get { return "Scene" + buildIndex; } }
    }

    public static class SceneManager
    {
        // At the end of the running frame, or at once outside a frame.
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }

        // Completes on the next frame (once allowSceneActivation is true).
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Engine.RequestLoadAsync(sceneBuildIndex); }

        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
    }
}
