// Stand-in for Unity's input: the keys the host pressed for this frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        G = 103,
        H = 104,
        J = 106,
        K = 107,
        L = 108,
        T = 116
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);

        /// <summary>Host: the keys pressed in this frame; the previous frame's are released.</summary>
        public static void SetKeysDown(params KeyCode[] keys)
        {
            s_down.Clear();
            s_down.UnionWith(keys);
        }
    }
}
