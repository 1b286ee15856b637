// Stand-in for the Unity engine (UnityEngine): Renderer, the base of everything that draws.
// Keeps enabled, the materials and the shadow mode; nothing is drawn. As in Unity, reading
// material/materials gives this renderer its own copies of the shared materials the first time.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] shared = new Material[0];

        public bool enabled { get; set; } = true;

        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;

        /// <summary>The first shared material (null when there is none).</summary>
        public Material sharedMaterial
        {
            get => shared.Length > 0 ? shared[0] : null;
            set
            {
                if (shared.Length == 0) shared = new Material[1];
                shared[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])shared.Clone();
            set
            {
                shared = value == null ? new Material[0] : (Material[])value.Clone();
            }
        }

        /// <summary>This renderer's own copy of the first material (made from the shared one on first use).</summary>
        public Material material
        {
            get => shared.Length > 0 ? OwnCopy(0) : null;
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < shared.Length; i++) OwnCopy(i);
                return (Material[])shared.Clone();
            }
            set => sharedMaterials = value;
        }

        /// <summary>The material at index, first replaced by a copy owned by this renderer if it is not one.</summary>
        private Material OwnCopy(int index)
        {
            Material current = shared[index];
            if (current == null || ReferenceEquals(current.OwnerRenderer, this)) return current;
            Material copy = new Material(current) { name = current.name + " (Instance)", OwnerRenderer = this };
            shared[index] = copy;
            return copy;
        }
    }
}
