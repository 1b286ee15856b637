/*
 * Builds a decorative border mesh from randomly generated tree placements. CreateMesh adds eight
 * FakeTree entries, then passes this component to TerrainMeshCreator, which builds the mesh from
 * them. Destroy releases the meshes and clears the placements, so CreateMesh can run again without
 * piling up entries.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class TerrainTreeBorderMesh : MonoBehaviour
{
    public enum TYPE
    {
        SIDE = 0,
        CORNER = 1,
    }

    #region UnitySetter
    [SerializeField]
    public List<Mesh> Meshes;
    [SerializeField]
    public MeshFilter MeshFilter = null;
    #endregion UnitySetter

    public List<FakeTree> FakeTrees = new List<FakeTree>();

    #region Class_FakeTree
    public partial class FakeTree
    {
        public int Index;
        public Vector3 Position;
        public Quaternion Rotation;
        public Vector3 Scale;
    }
    #endregion Class_FakeTree

    #region Calls

    #region Calls_Init
    public void Init(TYPE type)
    {
        CreateMesh();
    }

    public void CreateMesh()
    {
        // i takes the values 0, 2, ..., 14, giving 8 trees with z running from -8 to 6.
        // Random.Range(3, 5) on ints returns 3 or 4, so x is 1 or 2 and y is -1.8. The rotation is
        // a whole degree from -180 to 179, and the uniform scale lies between 0.7 and 0.9.
        for (int i = 0; i < 16; i += 2)
        {
            int iteration = 0;
            while (true)
            {
                int g = iteration = Random.Range(3, 5);
                Vector3 pos = new Vector3(iteration - 2, (iteration == 1) ? 0.0f : -1.8f, i - 8);
                Quaternion rot = Quaternion.Euler(0, Random.Range(-180,180), 0);
                float randomScaling = Random.Range(0.7f, 0.9f);
                Vector3 localScale = new Vector3(randomScaling, randomScaling, randomScaling);

                FakeTrees.Add(new FakeTree() { Index = 1, Position = pos, Rotation = rot, Scale = localScale});
                break;
            }
        }

        TerrainMeshCreator.CreateTerrainTreeBorderMesh(this);
    }
    /// <summary>
    /// Releases the filter's meshes and empties FakeTrees, so the next CreateMesh starts from an
    /// empty list.
    /// </summary>
    public void Destroy()
    {
        GameObject.DestroyImmediate(MeshFilter.mesh);
        GameObject.DestroyImmediate(MeshFilter.sharedMesh);
        FakeTrees.Clear();
    }
    #endregion Calls_Init
    #endregion Calls
}
