// Stand-in for Unity's scene loading (UnityEngine.SceneManagement). Scenes are not files: the host
// registers a builder for each scene name, and LoadScene runs it at the start of the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement {

    public static class SceneManager {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pending;

        // For the host: the builder creates the scene's objects and sets their fields.
        public static void AddScene(string sceneName, Action builder) {
            builders[sceneName] = builder;
        }

        public static void LoadScene(string sceneName) {
            if (!builders.ContainsKey(sceneName)) {
                throw new ArgumentException("Scene '" + sceneName + "' is not registered");
            }
            pending = sceneName;
        }

        // The current scene ends (OnDisable); the new one's scripts wake once all its fields are set.
        internal static void loadPending() {
            if (pending != null) {
                string sceneName = pending;
                pending = null;
                Engine.endScene();
                Engine.loading++;
                try {
                    builders[sceneName]();
                } finally {
                    Engine.loading--;
                }
                foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null).ToArray()) {
                    Engine.awaken(g);
                }
            }
        }
    }
}
