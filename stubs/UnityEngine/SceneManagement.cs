// Stand-in for UnityEngine.SceneManagement: the build's scenes by index and name, each a
// builder Host registered in place of a scene file. A load waits for the end of a frame and
// for allowSceneActivation, then destroys the last scene's objects (but those kept by
// DontDestroyOnLoad) and builds the next.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        public bool isDone;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static List<string> names = new List<string>();
        internal static List<Action> builders = new List<Action>();
        static List<KeyValuePair<int, AsyncOperation>> loads = new List<KeyValuePair<int, AsyncOperation>>();

        internal static void Register(string name, Action build)
        {
            names.Add(name);
            builders.Add(build);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var operation = new AsyncOperation();
            loads.Add(new KeyValuePair<int, AsyncOperation>(sceneBuildIndex, operation));
            return operation;
        }

        /// <summary>
        /// An unknown name queues index -1, which throws once activated; Unity logs an error
        /// instead.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(names.IndexOf(sceneName)); }

        internal static void Load(int index) { Engine.LoadScene(builders[index]); }

        internal static void Activate()
        {
            if (loads.Count == 0 || !loads[0].Value.allowSceneActivation) return;
            KeyValuePair<int, AsyncOperation> load = loads[0];
            loads.RemoveAt(0);
            Load(load.Key);
            load.Value.isDone = true;
        }
    }
}
