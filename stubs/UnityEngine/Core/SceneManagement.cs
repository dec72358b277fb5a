// Stand-in for UnityEngine.SceneManagement and AsyncOperation: scenes registered by the host, loaded on the next Host.Frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// This AsyncOperation has no progress value, where Unity's reports one that holds at 0.9 while
    /// allowSceneActivation is false.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        private bool allowActivation = true;
        private Action<AsyncOperation> completedHandlers;

        public bool isDone { get; private set; }

        public bool allowSceneActivation
        {
            get => allowActivation;
            set => allowActivation = value;
        }

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone)
                {
                    value(this);
                }
                else
                {
                    completedHandlers += value;
                }
            }
            remove => completedHandlers -= value;
        }

        internal void Complete()
        {
            isDone = true;
            foreach (var handler in completedHandlers?.GetInvocationList() ?? new Delegate[0])
            {
                try
                {
                    ((Action<AsyncOperation>)handler)(this);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public enum UnloadSceneOptions
    {
        None = 0,
        UnloadAllEmbeddedSceneObjects = 1
    }

    internal sealed class SceneData
    {
        public string name;
        public int buildIndex;
        public bool loaded;
        public bool unloaded;
        public bool implicitScene;
    }

    public struct Scene
    {
        internal readonly SceneData data;

        internal Scene(SceneData data) => this.data = data;

        public string name => data?.name;

        public int buildIndex => data?.buildIndex ?? -1;

        public bool isLoaded => data != null && data.loaded && !data.unloaded;

        public bool IsValid() => data != null && !data.unloaded;

        public GameObject[] GetRootGameObjects()
        {
            var d = data;
            // On an unloaded scene this returns an empty array, where Unity throws an
            // ArgumentException.
            return Host.objects.Where(g => !g.destroyed && g.transform.parent == null && g.sceneData == d).ToArray();
        }

        public override bool Equals(object obj) => obj is Scene s && s.data == data;

        public override int GetHashCode() => data?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        private sealed class Request
        {
            public int index;
            public LoadSceneMode mode;
            public bool unload;
            public SceneData target;
            public AsyncOperation operation;
            public int frame;
        }

        private static readonly List<(string name, Action build)> registered = new List<(string, Action)>();
        private static readonly List<SceneData> scenes = new List<SceneData>();
        private static readonly List<Request> pending = new List<Request>();
        private static SceneData active;
        internal static SceneData building;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>
        /// Register has no Unity counterpart: build indices follow registration order here instead
        /// of Build Settings.
        /// </summary>
        public static void Register(string name, Action build) => registered.Add((name, build));

        public static int sceneCount => scenes.Count;

        public static int sceneCountInBuildSettings => registered.Count;

        public static Scene GetSceneAt(int index) => new Scene(scenes[index]);

        public static Scene GetActiveScene() => new Scene(active);

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
            {
                return false;
            }
            active = scene.data;
            return true;
        }

        public static Scene GetSceneByName(string name) => new Scene(scenes.FirstOrDefault(s => s.name == name));

        public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene(scenes.FirstOrDefault(s => s.buildIndex == buildIndex));

        // LoadScene completes on the next frame; an async load takes one frame more.
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(registered.FindIndex(r => r.name == sceneName), mode);

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var operation = LoadSceneAsync(sceneBuildIndex, mode);
            if (operation != null)
            {
                pending.Last().frame--;
            }
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
            LoadSceneAsync(registered.FindIndex(r => r.name == sceneName), mode);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= registered.Count)
            {
                Debug.LogError($"Scene with build index {sceneBuildIndex} couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var request = new Request { index = sceneBuildIndex, mode = mode, operation = new AsyncOperation(), frame = Time.frameCount + 2 };
            pending.Add(request);
            return request.operation;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName, UnloadSceneOptions options = UnloadSceneOptions.None) =>
            UnloadSceneAsync(GetSceneByName(sceneName), options);

        /// <summary>
        /// No check stops the last loaded scene from being unloaded, which Unity refuses by
        /// returning null.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene, UnloadSceneOptions options = UnloadSceneOptions.None)
        {
            if (!scene.IsValid())
            {
                return null;
            }
            var request = new Request { unload = true, target = scene.data, operation = new AsyncOperation(), frame = Time.frameCount + 1 };
            pending.Add(request);
            return request.operation;
        }

        internal static SceneData ActiveOrImplicit()
        {
            if (active == null)
            {
                active = new SceneData { name = "Untitled", buildIndex = -1, loaded = true, implicitScene = true };
                scenes.Add(active);
            }
            return active;
        }

        internal static void ProcessPending()
        {
            foreach (var request in pending.ToList())
            {
                if (request.frame > Time.frameCount)
                {
                    return;
                }
                if (!request.unload && !request.operation.allowSceneActivation)
                {
                    return;
                }
                pending.Remove(request);
                if (request.unload)
                {
                    Unload(request.target);
                }
                else
                {
                    Load(request);
                }
                request.operation.Complete();
            }
        }

        private static void Load(Request request)
        {
            if (request.mode == LoadSceneMode.Single)
            {
                foreach (var s in scenes.ToList())
                {
                    Unload(s);
                }
            }
            var scene = new SceneData { name = registered[request.index].name, buildIndex = request.index };
            scenes.Add(scene);
            building = scene;
            Host.hold++;
            try
            {
                registered[request.index].build();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                Host.hold--;
                building = null;
            }
            scene.loaded = true;
            if (active == null || active.implicitScene || request.mode == LoadSceneMode.Single)
            {
                active = scene;
            }
            var members = Host.objects.Where(g => g.scene.data == scene).SelectMany(g => g.components.OfType<MonoBehaviour>())
                .OrderBy(m => Host.OrderOf(m.GetType())).ToList();
            foreach (var m in members)
            {
                Host.Refresh(m);
            }
            foreach (var handler in sceneLoaded?.GetInvocationList() ?? new Delegate[0])
            {
                try
                {
                    ((Action<Scene, LoadSceneMode>)handler)(new Scene(scene), request.mode);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        /// <summary>
        /// No sceneUnloaded or activeSceneChanged event is raised here, though Unity's SceneManager
        /// raises both.
        /// </summary>
        private static void Unload(SceneData scene)
        {
            if (scene.unloaded)
            {
                return;
            }
            foreach (var root in new Scene(scene).GetRootGameObjects())
            {
                Host.DestroyNow(root);
            }
            scene.loaded = false;
            scene.unloaded = true;
            scenes.Remove(scene);
            if (active == scene)
            {
                active = scenes.FirstOrDefault(s => s.loaded);
            }
        }

        internal static void ResetAll()
        {
            registered.Clear();
            scenes.Clear();
            pending.Clear();
            active = null;
            building = null;
            sceneLoaded = null;
        }
    }
}
