// Stands in for Unity's engine: the application. Scene loads happen at the end of the frame (see
// EngineHost); this is a release build on a device, never the editor.

namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor => false;

        /// <summary>The build's version.</summary>
        public static string version => "130";

        /// <summary>The folder PlayerPrefs is kept in, set by the host (EngineHost.Reset).</summary>
        public static string persistentDataPath { get; internal set; }

        /// <summary>Unloads every scene object but those kept with DontDestroyOnLoad, then builds the scene, at the end of this frame.</summary>
        public static void LoadLevel(string name)
        {
            EngineHost._RequestLoad(name, false);
        }

        /// <summary>Builds the scene beside what is loaded, at the end of this frame.</summary>
        public static void LoadLevelAdditive(string name)
        {
            EngineHost._RequestLoad(name, true);
        }

        /// <summary>As LoadLevelAdditive; the operation is done once the scene is built.</summary>
        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            return EngineHost._RequestLoad(levelName, true);
        }

        /// <summary>
        /// Nothing is opened here: the address is logged. As on a
        /// device, the game goes to the background for it and the player comes back: paused, then resumed.
        /// </summary>
        public static void OpenURL(string url)
        {
            EngineHost.Log("OpenURL: " + url);
            EngineHost.SendApplicationPause(true);
            EngineHost.SendApplicationPause(false);
        }

        /// <summary>Logs and raises EngineHost.QuitRequested; the host ends the run.</summary>
        public static void Quit()
        {
            EngineHost.QuitRequested = true;
            EngineHost.Log("Application.Quit");
        }
    }
}
