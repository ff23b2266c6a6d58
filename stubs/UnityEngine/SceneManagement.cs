// Stand-in for the engine's scene manager (UnityEngine.SceneManagement) over the host's scene
// list: a load happens at the frame's end.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene (int sceneBuildIndex) { Host.LoadAtFrameEnd (Host.SceneName (sceneBuildIndex)); }

        // Null, with an error on the console, for a scene not in the build.
        public static AsyncOperation LoadSceneAsync (string sceneName)
        {
            if (!Host.HasScene (sceneName)) return null;
            AsyncOperation op = new AsyncOperation (sceneName);
            Host.loading.Add (op);
            return op;
        }
    }
}
