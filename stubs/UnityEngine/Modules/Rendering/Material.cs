// Stand-in for the Unity engine (UnityEngine): Material. Keeps its shader and every property set
// on it (colors/vectors, floats/ints, textures) in dictionaries keyed by Shader.PropertyToID.
// As in Unity, SetInt and SetFloat share one store, and so do SetColor and SetVector.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private static readonly int MainTexId = Shader.PropertyToID("_MainTex");
        private static readonly int ColorId = Shader.PropertyToID("_Color");

        private readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        private readonly Dictionary<int, Vector4> vectors = new Dictionary<int, Vector4>();
        private readonly Dictionary<int, Texture> textures = new Dictionary<int, Texture>();

        private Material()
        {
        }

        /// <summary>A copy with the same shader and the same property values.</summary>
        public Material(Material source)
        {
            if (source == null) return;
            shader = source.shader;
            name = source.name;
            foreach (KeyValuePair<int, float> p in source.floats) floats[p.Key] = p.Value;
            foreach (KeyValuePair<int, Vector4> p in source.vectors) vectors[p.Key] = p.Value;
            foreach (KeyValuePair<int, Texture> p in source.textures) textures[p.Key] = p.Value;
        }

        public Shader shader { get; set; }

        /// <summary>The renderer that made this material as its own copy (see Renderer.material); null otherwise.</summary>
        internal Renderer OwnerRenderer { get; set; }

        /// <summary>The "_Color" property; white until set.</summary>
        public Color color
        {
            get => vectors.TryGetValue(ColorId, out Vector4 v) ? ToColor(v) : new Color(1f, 1f, 1f, 1f);
            set => vectors[ColorId] = ToVector(value);
        }

        /// <summary>The "_MainTex" property.</summary>
        public Texture mainTexture
        {
            get => GetTexture(MainTexId);
            set => SetTexture(MainTexId, value);
        }

        public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
        public void SetColor(int nameID, Color value) => vectors[nameID] = ToVector(value);

        public void SetVector(string name, Vector4 value) => SetVector(Shader.PropertyToID(name), value);
        public void SetVector(int nameID, Vector4 value) => vectors[nameID] = value;

        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out float f) ? f : 0f;

        public void SetInt(string name, int value) => SetInt(Shader.PropertyToID(name), value);
        public void SetInt(int nameID, int value) => floats[nameID] = value;

        public void SetTexture(string name, Texture value) => SetTexture(Shader.PropertyToID(name), value);
        public void SetTexture(int nameID, Texture value) => textures[nameID] = value;
        public Texture GetTexture(int nameID) => textures.TryGetValue(nameID, out Texture t) ? t : null;

        private static Vector4 ToVector(Color c) => new Vector4(c.r, c.g, c.b, c.a);
        private static Color ToColor(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
    }
}
