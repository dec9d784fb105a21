// Stand-in for UnityEngine's Application, RuntimePlatform and NetworkReachability (engine not available here).
using System;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        // This is an Android game: the other branch of the code hands out every purchase free.
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        // Settable here so a run can go offline.
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string loadedLevelName { get; internal set; }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
        }

        // Destroys every object not kept by DontDestroyOnLoad and runs the builder registered for the name
        // (Engine.RegisterScene): at the end of the current frame, or at once when called outside a frame.
        public static void LoadLevel(string name)
        {
            Engine.LoadScene(name);
        }

        internal static void Reset()
        {
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            loadedLevelName = null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            Scene scene = new Scene();
            scene.name = Application.loadedLevelName;
            return scene;
        }
    }
}
