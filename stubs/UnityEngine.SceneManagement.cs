// Stand-in for Unity's scene manager (namespace UnityEngine.SceneManagement): scenes are named in
// build order by the host; a load takes effect at the end of the frame (Engine.Frame).
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static string[] buildOrder = new string[0];
        internal static int active = -1, pending = -1;

        public static void LoadScene(string sceneName)
        {
            pending = Array.IndexOf(buildOrder, sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active };
        }
    }
}
