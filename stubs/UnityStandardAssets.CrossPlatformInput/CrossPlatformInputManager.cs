// Stand-in for the standard assets' virtual input: named axes that an on-screen control sets.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float value) ? value : 0; }
        public static void SetAxis(string name, float value) { axes[name] = value; }
    }
}
