/*
 * Builds one mesh from copies of one or more source meshes placed at given positions. Each source
 * is read into static read buffers. Its vertices, normals and UVs are appended once per position
 * to static output buffers, with the indices shifted past earlier copies, and the result is
 * written into the target mesh. The buffers are shared, so calls must not overlap, and each public
 * method clears them before it returns.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeshCreator : MonoBehaviour {

    [SerializeField]
    public MeshFilter MeshFilterTest1;
    [SerializeField]
    public MeshFilter MeshFilterTest2;
	[SerializeField]
	public Mesh MeshToCopyTest;
	[SerializeField]
	public List<Mesh> MeshesToCopyTest;


    void Start () {
    }

	#region STATIC METHODS

		/// <summary>
		/// Example: a source with 4 vertices and 6 indices at 3 positions gives 12 vertices and 18
		/// indices, with the second copy's indices offset by 4 and the third's by 8. Only submesh 0
		/// and UV channel 0 carry over. The source must have normals and UV0 for every vertex, or
		/// the indexing below goes out of range.
		/// </summary>
		public static void CreateCombinedMesh(Mesh meshTarget, Mesh meshToCopy, List<Vector3> positions) {
			CopyMeshToRead(meshToCopy);

			// An identity rotation and unit scale leave the vertices unchanged, so each copy is
			// only translated.
			Quaternion rotationOffset = Quaternion.identity;
			Vector3 scaleOffset = new Vector3(1f, 1f, 1f);

			int offsetIndex = 0;
			for (int i = 0; i < positions.Count; i++) {
				for (int j = 0; j < VerticesRead.Count; j++) {
					Vertices.Add(rotationOffset * (Vector3.Scale(VerticesRead[j], scaleOffset)) + positions[i]);
					Normals.Add(rotationOffset * NormalsRead[j]);
					UVs.Add(UVsRead[j]);
				}
				for (int k = 0; k < IndicesRead.Count; k++) {
					Indices.Add(IndicesRead[k] + offsetIndex);
				}
				offsetIndex += VerticesRead.Count;
			}
			CopyToMesh(meshTarget, 1);

			ClearReadLists();
			ClearLists();
		}

		/// <summary>
		/// Every mesh in the list is placed at every position. offsetIndex keeps growing across
		/// meshes, so all copies share one index space.
		/// </summary>
		public static void CreateCombinedMesh(Mesh meshTarget, List<Mesh> meshesToCopy, List<Vector3> positions) {
			Quaternion rotationOffset = Quaternion.identity;
			Vector3 scaleOffset = new Vector3(1f, 1f, 1f);

			int offsetIndex = 0;
			for (int l = 0; l < meshesToCopy.Count; l++) {

				CopyMeshToRead(meshesToCopy[l]);

				for (int i = 0; i < positions.Count; i++) {
					for (int j = 0; j < VerticesRead.Count; j++) {
						Vertices.Add(rotationOffset * (Vector3.Scale(VerticesRead[j], scaleOffset)) + positions[i]);
						Normals.Add(rotationOffset * NormalsRead[j]);
						UVs.Add(UVsRead[j]);
					}
					for (int k = 0; k < IndicesRead.Count; k++) {
						Indices.Add(IndicesRead[k] + offsetIndex);
					}
					offsetIndex += VerticesRead.Count;
				}
				ClearReadLists();
			}
			CopyToMesh(meshTarget, 1);
			ClearLists();
		}


		private static List<Vector3> Vertices = new List<Vector3>(16384);
		private static List<Vector3> Normals = new List<Vector3>(16384);
		private static List<Vector2> UVs = new List<Vector2>(16384);
		private static List<Vector2> UV2s = new List<Vector2>(16384);
		public static List<Color> Colors = new List<Color>(16384);
		public static List<int> Indices = new List<int>(32768);

		private static List<Vector3> VerticesRead = new List<Vector3>(1024);
		private static List<Vector3> NormalsRead = new List<Vector3>(1024);
		private static List<Vector2> UVsRead = new List<Vector2>(1024);
		private static List<Vector2> UV2sRead = new List<Vector2>(1024);
		public static List<int> IndicesRead = new List<int>(2048);


		/// <summary>
		/// Unity's list overloads replace the list contents, so each call overwrites the previous
		/// source's data.
		/// </summary>
		private static void CopyMeshToRead(Mesh mesh) {
			mesh.GetVertices(VerticesRead);
			mesh.GetNormals(NormalsRead);
			mesh.GetUVs(0, UVsRead);
			mesh.GetUVs(1, UV2sRead);
			mesh.GetTriangles(IndicesRead, 0);
		}

		private static void CopyToMesh(Mesh mesh, byte uvChannels, bool clearMesh = true) {
			if (clearMesh) {
				mesh.Clear();
			}
			// The default 16-bit index format addresses at most 65536 vertices, so larger results
			// switch to 32-bit indices before the data is set.
			if (Vertices.Count > 65535) {
				mesh.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;
			}
			mesh.SetVertices(Vertices);
			mesh.SetNormals(Normals);
			if (uvChannels >= 1) {
				mesh.SetUVs(0, UVs);
			}
			if (uvChannels >= 2) {
				mesh.SetUVs(1, UV2s);
			}
			mesh.SetTriangles(Indices, 0);
		}

		private static void CopyToMeshWithColors(Mesh mesh, byte uvChannels, bool clearMesh = true) {
			if (clearMesh) {
				mesh.Clear();
			}
			mesh.SetVertices(Vertices);
			mesh.SetNormals(Normals);
			if (uvChannels >= 1) {
				mesh.SetUVs(0, UVs);
			}
			if (uvChannels >= 2) {
				mesh.SetUVs(1, UV2s);
			} 
			mesh.SetColors(Colors);
			mesh.SetTriangles(Indices, 0);
		}

		/// <summary>
		/// Only the output buffers are cleared here; the read buffers are cleared by
		/// ClearReadLists.
		/// </summary>
		private static void ClearLists() {
			Vertices.Clear();
			Normals.Clear();
			UVs.Clear();
			UV2s.Clear();
			Colors.Clear();
			Indices.Clear();
			//NO READ LISTS
		}

		private static void ClearReadLists() {
			VerticesRead.Clear();
			NormalsRead.Clear();
			UVsRead.Clear();
			UV2sRead.Clear();
			IndicesRead.Clear();
		}


	#endregion
}
