// Stand-in for the Unity engine (UnityEngine): MeshFilter, holds the mesh a MeshRenderer draws.
// As in Unity, reading mesh gives this filter its own copy of the shared mesh the first time
// (or a new empty mesh when there is none); setting either property sets the shared mesh.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        private Mesh sharedMeshValue;

        public Mesh sharedMesh
        {
            get => sharedMeshValue;
            set => sharedMeshValue = value;
        }

        public Mesh mesh
        {
            get
            {
                if (sharedMeshValue != null && ReferenceEquals(sharedMeshValue.OwnerFilter, this)) return sharedMeshValue;
                Mesh copy = new Mesh { OwnerFilter = this };
                if (sharedMeshValue != null)
                {
                    copy.CopyFrom(sharedMeshValue);
                    copy.name = sharedMeshValue.name + " Instance";
                }
                sharedMeshValue = copy;
                return copy;
            }
            set => sharedMesh = value;
        }
    }
}
