// Stands in for Unity's engine: the log, written to the host's sink (EngineHost.Log). This is a
// release build: isDebugBuild is false.
namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild => false;

        public static void Log(object message)
        {
            _Write(_Text(message));
        }

        public static void Log(object message, Object context)
        {
            _Write(_Text(message));
        }

        public static void LogWarning(object message)
        {
            _Write("Warning: " + _Text(message));
        }

        public static void LogError(object message)
        {
            _Write("Error: " + _Text(message));
        }

        public static void LogError(object message, Object context)
        {
            _Write("Error: " + _Text(message));
        }

        static string _Text(object message) => message == null ? "Null" : message.ToString();

        static void _Write(string line)
        {
            EngineHost.Log(line);
        }
    }
}
