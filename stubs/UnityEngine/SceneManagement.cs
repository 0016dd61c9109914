// A stand-in for Unity's scene manager. As in the engine, a new scene comes after the current frame:
// LoadScene only records the request, and the host, which builds the scenes, carries it out.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static int active;            // the scene the host has built
        public static int requested = -1;    // the scene asked for in this frame, -1 for none

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            requested = sceneBuildIndex;
        }
    }
}
