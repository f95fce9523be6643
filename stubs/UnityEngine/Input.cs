// Stands in for Unity's engine: polled keys, held and released by the host (EngineHost.SetKey).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();

        /// <summary>True while the host holds the key down.</summary>
        public static bool GetKey(KeyCode key) => _held.Contains(key);
    }
}
