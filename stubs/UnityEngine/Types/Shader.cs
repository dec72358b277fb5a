// Stand-in for UnityEngine's Shader: named shaders and global float properties kept in memory (global vectors are accepted and dropped).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, float> globalFloats = new Dictionary<string, float>();

        public static Shader Find(string name)
        {
            if (!found.TryGetValue(name, out Shader shader) || shader == null)
            {
                shader = new Shader { name = name };
                found[name] = shader;
            }
            return shader;
        }

        public static void SetGlobalFloat(string name, float value) => globalFloats[name] = value;
        public static float GetGlobalFloat(string name) => globalFloats.TryGetValue(name, out float v) ? v : 0f;
        public static void SetGlobalVector(string name, Vector4 value) { }
    }
}
