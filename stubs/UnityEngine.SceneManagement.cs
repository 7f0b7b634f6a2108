// Stand-in for Unity's scene loading (UnityEngine.SceneManagement.SceneManager): at the end of the
// frame the scene's objects go, but those kept by DontDestroyOnLoad, and the start builds the new
// scene (EngineLoop.Scenes).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { EngineLoop.pendingScene = sceneName; }
    }
}
