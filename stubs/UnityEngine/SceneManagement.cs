// Stand-in for the game engine's scene loading: the host registers each scene as a name and a
// method that builds it; the load happens at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string next;

        public static void LoadScene(string sceneName)
        {
            next = sceneName;
        }
    }
}
