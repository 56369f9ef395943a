// Stand-in for the game engine's scene loading (UnityEngine.SceneManagement): the load happens at the end of
// the frame; the engine then destroys every object not kept by DontDestroyOnLoad and has the host build the scene.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Host: builds scene n.
        public static Action<int> Builder;

        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}
