// Stand-in for Unity's SceneManager: loading a scene destroys the scene's objects and builds the
// scene again from the list of scenes the host gives it.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Set by the host: one builder a scene, in build order.
        public static List<Action> scenes = new List<Action>();

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Clear();
            scenes[sceneBuildIndex]();
        }
    }
}
