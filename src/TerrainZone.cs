/*
 * Builds and maintains a zone made of terrain blocks. Subclasses add blocks to the block-to-slot
 * dictionary; the zone then rebuilds its fill mesh, its border meshes, a middle point with a
 * radius, and per-block section IDs that group blocks linked through the Right, Left, Front and
 * Back lookups. TerrainZoneMeshInfo holds the three filter/renderer pairs the zone draws into.
 * TerrainZoneBorderCreator walks the zone outline corner by corner to fill the border and
 * selected-border meshes. Init must run first, because it gives each filter the new mesh that
 * later rebuilds clear and refill. Static lists act as scratch buffers shared by every zone, so
 * their contents only hold within one rebuild.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public abstract partial class TerrainZone : MonoBehaviour
{
	[SerializeField]
	public Material MaterialCreate;

	[SerializeField]
	public TerrainZoneMeshInfo TerrainZoneMeshInfo;

	public NTIdentity NTIdentity = new NTIdentity();

	/// <summary>
	/// Set by Init to the first block of the list it receives.
	/// </summary>
	public TerrainBlock TerrainBlockZone;
	/// <summary>
	/// One slot per block in the zone. The keys are the zone membership that border detection and
	/// section grouping test against, and each slot receives the SectionID written by
	/// RecaluclateSectionIds.
	/// </summary>
	public Dictionary<TerrainBlock, TerrainZoneSlot> TerrainBlockZoneAreaDict = new Dictionary<TerrainBlock, TerrainZoneSlot>();

	public string KeyTitle;
	public string Name;

	/// <summary>
	/// Largest XZ distance from MiddlePoint to any block centre, computed in RecaluclateZoneBorder.
	/// </summary>
	public float RangeFromMiddle;
	public bool IsDestroyed;

	[SerializeField]
	public TerrainZone.TYPE Type;

	public BCMPriorityController BCMPriorityController = new BCMPriorityController();
	public float DistanceCheckSearch;

	private bool isWFSV;

	/// <summary>
	/// Shared by all zones: GetTerrainZoneTerrainBlocksListSL refills and returns this list, so a
	/// caller must not keep it across another call.
	/// </summary>
	private static List<TerrainBlock> TerrainBlocksOfZone = new List<TerrainBlock>(128);
	/// <summary>
	/// Rebound by RecaluclateSectionIds to the list TerrainBlocksOfZone holds, after which both
	/// fields refer to the same list.
	/// </summary>
	private static List<TerrainBlock> TerrainBlocksToCheck = new List<TerrainBlock>(128);
	private static List<TerrainBlock> TerrainBlocksInSection = new List<TerrainBlock>(128);


	public enum TYPE
	{
		ITEMS,
		PLANTS,
		TRADE,
		NULL
	}

	public static float TERRAINZONE_HEIGHT = 0.01f;
	public static float TERRAINZONE_BORDERWIDTH = 0.09f;
	public static float TERRAINZONE_BORDERSELECTEDHEIGHT = 3f;
	public static float TERRAINZONE_BORDERSELECTED_NORMALINDIST = 0.02f;

	/// <summary>
	/// Two triangles, 0-1-2 and 0-2-3, covering the four-vertex quad set up in the static
	/// constructor.
	/// </summary>
	public static int[] INDICES = new int[] { 0, 1, 2, 0, 2, 3 };

	static TerrainZone()
	{
		// Unit square on the XZ plane at y = 0 with upward normals. UV (1,1) sits on vertex
		// (0,0,0) and UV (0,0) on vertex (1,0,1).
		VERTICES = new Vector3[] { new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 1f), new Vector3(1f, 0f, 1f), new Vector3(1f, 0f, 0f) };
		NORMALS = new Vector3[] { new Vector3(0f, 1f, 0f), new Vector3(0f, 1f, 0f), new Vector3(0f, 1f, 0f), new Vector3(0f, 1f, 0f) };
		UVS = new Vector2[] { new Vector2(1f, 1f), new Vector2(1f, 0f), new Vector2(0f, 0f), new Vector2(0f, 1f) };
	}

	public abstract void DestroyTerrainZoneSlot(TerrainBlock terrainBlock, long timeStamp);
	public abstract void DestroyTerrainZone(long timeStamp);
	protected abstract void AddTerrainBlocksToTerrainZoneAreaDict(List<TerrainBlock> terrainBlocksZoneArea, long timeStamp);
	protected abstract void DestroyTerrainZoneOnTerrainBlocks(List<TerrainBlock> terrainBlocks, long timeStamp);

	/// <summary>
	/// Precondition: the list must hold at least one block, because element 0 is read directly.
	/// Mesh info is initialised before the rebuild so the border pass has meshes to clear, and the
	/// selected border starts hidden.
	/// </summary>
	public virtual void Init(List<TerrainBlock> terrainBlocksZoneArea, long timeStamp)
	{
		TerrainZoneMeshInfo.Init();

		TerrainBlockZone = terrainBlocksZoneArea[0];
		AddTerrainBlocksToTerrainZoneAreaDict(terrainBlocksZoneArea, timeStamp);

		RecalculateMeshAndIds();
		SetSelected(false);

		BCMPriorityController.Init(this);
	}

	/// <summary>
	/// Adding blocks can merge or change regions, so both the meshes and the section IDs are
	/// rebuilt from the whole dictionary.
	/// </summary>
	public void Extend(List<TerrainBlock> terrainBlocksZoneArea, long timeStamp)
	{
		AddTerrainBlocksToTerrainZoneAreaDict(terrainBlocksZoneArea, timeStamp);
		RecalculateMeshAndIds();
	}

	public void SetVisible(bool isVisible)
	{
		TerrainZoneMeshInfo.SetVisible(isVisible);
	}

	/// <summary>
	/// Only toggles the selected-border renderer. Zone and border visibility stay with SetVisible.
	/// </summary>
	public void SetSelected(bool isSelected)
	{
		TerrainZoneMeshInfo.MeshRendererBorderSelected.enabled = isSelected;
	}

	public void RecalculateMeshAndIds()
	{
		RecaluclateZoneBorder();
		RecaluclateSectionIds();
	}

	/// <summary>
	/// Rebuilds the fill and border meshes, then recomputes the centre and radius from block
	/// centres (index plus 0.5 on x and z). Example: blocks at (0,0,0) and (2,0,0) have centres
	/// (0.5,0,0.5) and (2.5,0,0.5), so MiddlePoint is (1.5,0,0.5) and RangeFromMiddle is 1.
	/// </summary>
	private void RecaluclateZoneBorder()
	{
		List<TerrainBlock> terrainBlocksList = GetTerrainZoneTerrainBlocksListSL();

		Mesh tempZoneMesh = TerrainZoneMeshInfo.MeshFilterZone.sharedMesh;
		TerrainMeshCreator.CreateMeshForZoneFromTerrainBlocks(terrainBlocksList, ref tempZoneMesh);

		TerrainZoneBorderCreator.RecalculateTerrainZoneBorders(this, TERRAINZONE_BORDERWIDTH, TERRAINZONE_BORDERSELECTEDHEIGHT, TERRAINZONE_BORDERSELECTED_NORMALINDIST);
		MiddlePoint = Vector3.zero;

		for (int i = 0; i < terrainBlocksList.Count; i++)
		{
			// MiddlePoint keeps the average block y, while the radius below uses only x and z.
			MiddlePoint += terrainBlocksList[i].TerrainBlockIndex + new Vector3(0.5f, 0f, 0.5f);
		}
		MiddlePoint /= terrainBlocksList.Count;

		// Squared distances are compared, and only the maximum is rooted at the end.
		RangeFromMiddle = 0f;
		for (int i = 0; i < terrainBlocksList.Count; i++)
		{
			float tempDist = Vector2.SqrMagnitude(new Vector2(terrainBlocksList[i].TerrainBlockIndex.x + 0.5f, terrainBlocksList[i].TerrainBlockIndex.z + 0.5f) - new Vector2(MiddlePoint.x, MiddlePoint.z));
			if (tempDist > RangeFromMiddle)
			{
				RangeFromMiddle = tempDist;
			}
		}
		RangeFromMiddle = Mathf.Sqrt(RangeFromMiddle);
		Log.Writeln("HERE " + RangeFromMiddle);
	}

	public bool IsWFSV()
	{
		return isWFSV;
	}

	public void SetIsWFSV(bool isWFSV)
	{
		this.isWFSV = isWFSV;
	}

	/// <summary>
	/// Copies the dictionary keys into the shared static list, in the dictionary's enumeration
	/// order, and returns that list rather than a new one.
	/// </summary>
	protected List<TerrainBlock> GetTerrainZoneTerrainBlocksListSL()
	{
		TerrainBlocksOfZone.Clear();
		foreach (var item in TerrainBlockZoneAreaDict)
		{
			TerrainBlocksOfZone.Add(item.Key);
		}
		return TerrainBlocksOfZone;
	}

	/// <summary>
	/// Flood fill. Position 0 of the remaining list is taken as a seed and removed; i never
	/// advances, so the loop ends only when every block has been pulled out. The seed's section
	/// grows through CheckConnected, and each connected group gets the next ID. Example: if A and B
	/// are returned as each other's neighbours and C touches neither, A and B get 0 and C gets 1.
	/// </summary>
	protected void RecaluclateSectionIds()
	{
		TerrainBlocksToCheck = GetTerrainZoneTerrainBlocksListSL();

		int sectionID = 0;

		int i = 0;
		while (i < TerrainBlocksToCheck.Count)
		{
			TerrainBlock checkingTerrainBlock = TerrainBlocksToCheck[i];

			TerrainBlocksInSection.Add(checkingTerrainBlock);
			TerrainBlocksToCheck.Remove(checkingTerrainBlock);

			TerrainBlockZoneAreaDict[checkingTerrainBlock].SectionID = sectionID;

			// Count is re-read on each pass, so blocks appended by CheckConnected are themselves
			// expanded. This makes the loop a breadth-first search.
			for (int c = 0; c < TerrainBlocksInSection.Count; c++)
			{
				TerrainBlock terrainBlockCheckin = TerrainBlocksInSection[c];

				CheckConnected(TF.TerrainBlockRightBlock(terrainBlockCheckin), sectionID);
				CheckConnected(TF.TerrainBlockLeftBlock(terrainBlockCheckin), sectionID);
				CheckConnected(TF.TerrainBlockFrontBlock(terrainBlockCheckin), sectionID);
				CheckConnected(TF.TerrainBlockBackBlock(terrainBlockCheckin), sectionID);
			}

			TerrainBlocksInSection.Clear();
			sectionID++;
		}
		// Empties the shared list, which TerrainBlocksOfZone also refers to.
		TerrainBlocksToCheck.Clear();
	}

	/// <summary>
	/// Skips null lookups and blocks outside the zone. The Contains test stops a block already in
	/// the section from being added twice; removing it from TerrainBlocksToCheck stops it from
	/// later seeding a new section.
	/// </summary>
	private void CheckConnected(TerrainBlock terrainBlock, int sectionID)
	{
		if (terrainBlock == null)
		{
			return;
		}

		if (TerrainBlockZoneAreaDict.ContainsKey(terrainBlock) && !TerrainBlocksInSection.Contains(terrainBlock))
		{
			TerrainBlocksInSection.Add(terrainBlock);
			TerrainBlocksToCheck.Remove(terrainBlock);

			TerrainBlockZoneAreaDict[terrainBlock].SectionID = sectionID;
		}
	}

	public virtual void DestroyAll()
	{
		// Releases the meshes only. The GameObject and the dictionary are left as they are.
		TerrainZoneMeshInfo.DestroyAll();
	}
}

[System.Serializable]
public class TerrainZoneMeshInfo
{
	public MeshFilter MeshFilterZone;
	public MeshRenderer MeshRendererZone;

	public MeshFilter MeshFilterBorder;
	public MeshRenderer MeshRendererBorder;

	public MeshFilter MeshFilterBorderSelected;
	public MeshRenderer MeshRendererBorderSelected;

	/// <summary>
	/// Each filter gets its own new mesh. The rebuild passes clear these and fill them in place.
	/// </summary>
	public void Init()
	{
		MeshFilterZone.sharedMesh = new Mesh();
		MeshFilterBorder.sharedMesh = new Mesh();
		MeshFilterBorderSelected.sharedMesh = new Mesh();
	}

	public void SetVisible(bool isVisible)
	{
		MeshRendererZone.enabled = isVisible;
		MeshRendererBorder.enabled = isVisible;

		// Hiding also hides the selected border. Showing leaves it as it was, so selection stays
		// with SetSelected.
		if (!isVisible)
		{
			MeshRendererBorderSelected.enabled = isVisible;
		}
	}

	public void SetUpFromTerrainZoneMaterialInfo(TerrainZoneMaterialInfo terrainZoneMaterialInfo)
	{
		MeshRendererZone.sharedMaterial = terrainZoneMaterialInfo.MaterialZone;
		MeshRendererBorder.sharedMaterial = terrainZoneMaterialInfo.MaterialBorder;
		MeshRendererBorderSelected.sharedMaterial = terrainZoneMaterialInfo.MaterialBorderSelected;
	}

	public void DestroyAll()
	{
		GameObject.DestroyImmediate(MeshFilterZone.sharedMesh);
		GameObject.DestroyImmediate(MeshFilterZone.mesh);

		GameObject.DestroyImmediate(MeshFilterBorder.sharedMesh);
		GameObject.DestroyImmediate(MeshFilterBorder.mesh);

		GameObject.DestroyImmediate(MeshFilterBorderSelected.sharedMesh);
		GameObject.DestroyImmediate(MeshFilterBorderSelected.mesh);
	}
}

/// <summary>
/// Per-block state. SectionID is overwritten on every section rebuild.
/// </summary>
public class TerrainZoneSlot
{
	public bool IsDestroyed = false;
	public bool IsValid = true;
	public int SectionID = 0;
}

public static partial class TerrainZoneBorderCreator
{
	public enum CORNERTYPE
	{
		RF_OUT,
		RB_OUT,
		LF_OUT,
		LB_OUT,
		RF_IN,
		RB_IN,
		LF_IN,
		LB_IN,
	}

	/// <summary>
	/// A corner point on the block-corner grid. IsMarkedFounded records that the outline walk has
	/// already visited it.
	/// </summary>
	private struct TerrainZoneBorderCornerInfo
	{
		public CORNERTYPE CornerType;
		public Vector3Int Index;
		public bool IsMarkedFounded;
	}

	private static List<TerrainZoneBorderCornerInfo> TerrainZoneBorderCornerInfos = new List<TerrainZoneBorderCornerInfo>(0x100);

	static TerrainZoneBorderCreator()
	{
		TerrainZoneBorderCorners = new List<TerrainZoneBorderCorner>(256);
	}

	/// <summary>
	/// First collects outer and inner corners from each block's eight surrounding lookups. It then
	/// walks each closed outline: it starts at any unvisited corner and follows axis-aligned links
	/// until it is back at the start. Each loop's corners go to TerrainMeshCreator before the list
	/// is cleared for the next loop, so zones with holes or several regions get one call pair per
	/// loop.
	/// </summary>
	public static void RecalculateTerrainZoneBorders(TerrainZone terrainZone, float borderWidth, float borderSelectedHeight, float borderSelectedNormalInDist)
	{
		if (terrainZone.TerrainZoneMeshInfo.MeshFilterBorder == null)
		{
			return;
		}

		foreach (var item in terrainZone.TerrainBlockZoneAreaDict)
		{
			bool isBorderBlockRight = IsTerrainBorderBlock(TF.TerrainBlockRightBlock(item.Key), terrainZone);
			bool isBorderBlockLeft = IsTerrainBorderBlock(TF.TerrainBlockLeftBlock(item.Key), terrainZone);
			bool isBorderBlockFront = IsTerrainBorderBlock(TF.TerrainBlockFrontBlock(item.Key), terrainZone);
			bool isBorderBlockBack = IsTerrainBorderBlock(TF.TerrainBlockBackBlock(item.Key), terrainZone);

			bool isBorderBlockRightFront = IsTerrainBorderBlock(TF.TerrainBlockRightFrontBlock(item.Key), terrainZone);
			bool isBorderBlockRightBack = IsTerrainBorderBlock(TF.TerrainBlockRightBackBlock(item.Key), terrainZone);
			bool isBorderBlockLeftFront = IsTerrainBorderBlock(TF.TerrainBlockLeftFrontBlock(item.Key), terrainZone);
			bool isBorderBlockLeftBack = IsTerrainBorderBlock(TF.TerrainBlockLeftBackBlock(item.Key), terrainZone);

			// Outer corner: both sides next to the corner lie outside the zone. The offset puts
			// the corner on the block's +x/+z vertex, so RF sits at (1,0,1), RB at (1,0,0), LF at
			// (0,0,1) and LB at (0,0,0).
			if (isBorderBlockRight && isBorderBlockFront)
			{
				TerrainZoneBorderCornerInfos.Add(new TerrainZoneBorderCornerInfo()
				{
					CornerType = CORNERTYPE.RF_OUT,
					Index = item.Key.TerrainBlockIndex + new Vector3Int(1, 0, 1),
				});
			}

			if (isBorderBlockRight && isBorderBlockBack)
			{
				TerrainZoneBorderCornerInfos.Add(new TerrainZoneBorderCornerInfo()
				{
					CornerType = CORNERTYPE.RB_OUT,
					Index = item.Key.TerrainBlockIndex + new Vector3Int(1, 0, 0),
				});
			}

			if (isBorderBlockLeft && isBorderBlockFront)
			{
				TerrainZoneBorderCornerInfos.Add(new TerrainZoneBorderCornerInfo()
				{
					CornerType = CORNERTYPE.LF_OUT,
					Index = item.Key.TerrainBlockIndex + new Vector3Int(0, 0, 1),
				});
			}

			if (isBorderBlockLeft && isBorderBlockBack)
			{
				TerrainZoneBorderCornerInfos.Add(new TerrainZoneBorderCornerInfo()
				{
					CornerType = CORNERTYPE.LB_OUT,
					Index = item.Key.TerrainBlockIndex + new Vector3Int(0, 0, 0),
				});
			}

			// Inner corner: both sides are in the zone but the diagonal block is not, which marks
			// a notch in the outline at that vertex.
			if (!isBorderBlockRight && !isBorderBlockFront && isBorderBlockRightFront)
			{
				TerrainZoneBorderCornerInfos.Add(new TerrainZoneBorderCornerInfo()
				{
					CornerType = CORNERTYPE.RF_IN,
					Index = item.Key.TerrainBlockIndex + new Vector3Int(1, 0, 1),
				});
			}

			if (!isBorderBlockRight && !isBorderBlockBack && isBorderBlockRightBack)
			{
				TerrainZoneBorderCornerInfos.Add(new TerrainZoneBorderCornerInfo()
				{
					CornerType = CORNERTYPE.RB_IN,
					Index = item.Key.TerrainBlockIndex + new Vector3Int(1, 0, 0),
				});
			}

			if (!isBorderBlockLeft && !isBorderBlockFront && isBorderBlockLeftFront)
			{
				TerrainZoneBorderCornerInfos.Add(new TerrainZoneBorderCornerInfo()
				{
					CornerType = CORNERTYPE.LF_IN,
					Index = item.Key.TerrainBlockIndex + new Vector3Int(0, 0, 1),
				});
			}

			if (!isBorderBlockLeft && !isBorderBlockBack && isBorderBlockLeftBack)
			{
				TerrainZoneBorderCornerInfos.Add(new TerrainZoneBorderCornerInfo()
				{
					CornerType = CORNERTYPE.LB_IN,
					Index = item.Key.TerrainBlockIndex + new Vector3Int(0, 0, 0),
				});
			}
		}

		Mesh borderMesh = terrainZone.TerrainZoneMeshInfo.MeshFilterBorder.sharedMesh;
		Mesh borderSelectedMesh = terrainZone.TerrainZoneMeshInfo.MeshFilterBorderSelected.sharedMesh;

		// Both meshes are cleared once, before any loop is handed to TerrainMeshCreator.
		borderMesh.Clear();
		borderSelectedMesh.Clear();

		for (int i = 0; i < TerrainZoneBorderCornerInfos.Count; i++)
		{
			if (TerrainZoneBorderCornerInfos[i].IsMarkedFounded)
			{
				continue;
			}

			int iterStart = i;
			int nextInd = i;

			int Iter = 0;
			// Each step selects a search direction from the corner type. RF_OUT and RB_IN go to
			// -z, RB_OUT and LB_IN to -x, LB_OUT and LF_IN to +z, and LF_OUT and RF_IN to +x. Each
			// step takes the nearest corner of the two types that can continue the outline there.
			// The start corner is appended last, when the walk closes on it.
			while (true)
			{
				TerrainZoneBorderCornerInfo tzBorderCornerInfo = TerrainZoneBorderCornerInfos[nextInd];
				// The struct is copied out, changed and written back, because a list indexer
				// returns a copy.
				tzBorderCornerInfo.IsMarkedFounded = true;
				TerrainZoneBorderCornerInfos[nextInd] = tzBorderCornerInfo;

				if (tzBorderCornerInfo.CornerType == CORNERTYPE.RF_OUT || tzBorderCornerInfo.CornerType == CORNERTYPE.RB_IN)
				{
					nextInd = GetNextNearestTerrainBlockCornerInfoIndex(tzBorderCornerInfo.Index, 0, -1, CORNERTYPE.RF_IN, CORNERTYPE.RB_OUT);
				}
				if (tzBorderCornerInfo.CornerType == CORNERTYPE.RB_OUT || tzBorderCornerInfo.CornerType == CORNERTYPE.LB_IN)
				{
					nextInd = GetNextNearestTerrainBlockCornerInfoIndex(tzBorderCornerInfo.Index, -1, 0, CORNERTYPE.RB_IN, CORNERTYPE.LB_OUT);
				}
				if (tzBorderCornerInfo.CornerType == CORNERTYPE.LB_OUT || tzBorderCornerInfo.CornerType == CORNERTYPE.LF_IN)
				{
					nextInd = GetNextNearestTerrainBlockCornerInfoIndex(tzBorderCornerInfo.Index, 0, 1, CORNERTYPE.LB_IN, CORNERTYPE.LF_OUT);
				}
				if (tzBorderCornerInfo.CornerType == CORNERTYPE.LF_OUT || tzBorderCornerInfo.CornerType == CORNERTYPE.RF_IN)
				{
					nextInd = GetNextNearestTerrainBlockCornerInfoIndex(tzBorderCornerInfo.Index, 1, 0, CORNERTYPE.LF_IN, CORNERTYPE.RF_OUT);
				}

				if (nextInd == iterStart)
				{
					break;
				}
				Iter++;
				// Stops the walk with an exception after 1200 steps without returning to the
				// start.
				if (Iter > 1200)
				{
					throw (new System.Exception("TerrainZoneBorderCreator max iter reached..."));
				}
			}

			TerrainMeshCreator.CreateTerrainZoneBorder(TerrainZoneBorderCorners, ref borderMesh, borderWidth);
			TerrainMeshCreator.CreateTerrainZoneBorderSelected(TerrainZoneBorderCorners, ref borderSelectedMesh, borderSelectedHeight, borderSelectedNormalInDist);

			TerrainZoneBorderCorners.Clear();
		}

		terrainZone.TerrainZoneMeshInfo.MeshFilterBorder.sharedMesh = borderMesh;
		terrainZone.TerrainZoneMeshInfo.MeshFilterBorderSelected.sharedMesh = borderSelectedMesh;

		TerrainZoneBorderCornerInfos.Clear();
	}

	/// <summary>
	/// Linear scan for the closest corner of either wanted type that lies on the same line (same z
	/// for an x move, same x for a z move) and on the dx/dz side of currentIndex, with equal
	/// coordinates accepted. When one is found, its position and inward normal are appended to
	/// TerrainZoneBorderCorners. Returns -1 if there is no match.
	/// </summary>
	private static int GetNextNearestTerrainBlockCornerInfoIndex(Vector3Int currentIndex, int dx, int dz, CORNERTYPE searchCornerType0, CORNERTYPE searchCornerType1)
	{
		int nearestInd = -1;
		int nearestDist = int.MaxValue;

		for (int i = 0; i < TerrainZoneBorderCornerInfos.Count; i++)
		{
			TerrainZoneBorderCornerInfo terrainZoneBorderCornerInfo = TerrainZoneBorderCornerInfos[i];

			if (terrainZoneBorderCornerInfo.CornerType != searchCornerType0 && terrainZoneBorderCornerInfo.CornerType != searchCornerType1)
			{
				continue;
			}

			if (dx != 0 && currentIndex.z != terrainZoneBorderCornerInfo.Index.z)
			{
				continue;
			}

			if (dz != 0 && currentIndex.x != terrainZoneBorderCornerInfo.Index.x)
			{
				continue;
			}

			if (dx == -1 && terrainZoneBorderCornerInfo.Index.x > currentIndex.x)
			{
				continue;
			}

			if (dx == 1 && terrainZoneBorderCornerInfo.Index.x < currentIndex.x)
			{
				continue;
			}

			if (dz == -1 && terrainZoneBorderCornerInfo.Index.z > currentIndex.z)
			{
				continue;
			}

			if (dz == 1 && terrainZoneBorderCornerInfo.Index.z < currentIndex.z)
			{
				continue;
			}

			int dist = dx != 0 ? Mathf.Abs(currentIndex.x - terrainZoneBorderCornerInfo.Index.x) : Mathf.Abs(currentIndex.z - terrainZoneBorderCornerInfo.Index.z);

			// The strict comparison keeps the earliest list entry when distances tie.
			if (nearestDist > dist)
			{
				nearestDist = dist;
				nearestInd = i;
			}
		}
		if (nearestInd != -1)
		{
			TerrainZoneBorderCorners.Add(new TerrainZoneBorderCorner()
			{
				PositionIndex = TerrainZoneBorderCornerInfos[nearestInd].Index,
				Normal = GetNormalInFromCornerType(TerrainZoneBorderCornerInfos[nearestInd].CornerType)
			});
		}
		return nearestInd;
	}

	/// <summary>
	/// Diagonal pointing into the zone from the corner: RF gives (-1,0,-1), towards lower x and z.
	/// The vector is not normalised, so its length is √2. Each of the eight types hits one branch,
	/// so the zero return is reached only for other values.
	/// </summary>
	private static Vector3 GetNormalInFromCornerType(CORNERTYPE cornerType)
	{
		if (cornerType == CORNERTYPE.RF_OUT || cornerType == CORNERTYPE.RF_IN)
		{
			return new Vector3(-1, 0f, -1);
		}
		if (cornerType == CORNERTYPE.RB_OUT || cornerType == CORNERTYPE.RB_IN)
		{
			return new Vector3(-1, 0f, 1);
		}
		if (cornerType == CORNERTYPE.LB_OUT || cornerType == CORNERTYPE.LB_IN)
		{
			return new Vector3(1, 0f, 1);
		}
		if (cornerType == CORNERTYPE.LF_OUT || cornerType == CORNERTYPE.LF_IN)
		{
			return new Vector3(1, 0f, -1);
		}

		return Vector3.zero;
	}

	/// <summary>
	/// A null lookup counts as outside, the same as a block that is not in this zone, so the grid
	/// edge also produces a border.
	/// </summary>
	private static bool IsTerrainBorderBlock(TerrainBlock terrainBlock, TerrainZone terrainZone)
	{
		if (terrainBlock == null || !terrainZone.TerrainBlockZoneAreaDict.ContainsKey(terrainBlock))
		{
			return true;
		}
		return false;
	}
}
