/*
 * Holds sets of Unity Mesh assets assigned in the Inspector, each with a matching MeshPlane. Init
 * on each holder class passes every mesh with its own plane to
 * TerrainMeshCreator.AddMeshToMeshPlane, so the planes get whatever that call puts into them. The
 * holders share no state, and each Init only reads its own mesh fields and hands over its own
 * planes. Run Init after the meshes are assigned and before the planes are read. Until then, a
 * plane made by its field initializer holds only the empty lists the MeshPlane constructor
 * creates.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

//sector meshplanes
//sector mesh roof base
[Serializable]
public class MeshPlanesInfoRoofBase {
	/// <summary>
	/// Five rows of six meshes: each shape suffix (_S, _SD, _SU, _T, _B) has one mesh for each of
	/// H0 to H5, 30 in all. Each [SerializeField] covers every name in its comma-separated
	/// declaration.
	/// </summary>
	[SerializeField]
	public Mesh MeshBaseH0_S, MeshBaseH1_S, MeshBaseH2_S, MeshBaseH3_S, MeshBaseH4_S, MeshBaseH5_S; //straight
	[SerializeField]
	public Mesh MeshBaseH0_SD, MeshBaseH1_SD, MeshBaseH2_SD, MeshBaseH3_SD, MeshBaseH4_SD, MeshBaseH5_SD; //slop down
	[SerializeField]
	public Mesh MeshBaseH0_SU, MeshBaseH1_SU, MeshBaseH2_SU, MeshBaseH3_SU, MeshBaseH4_SU, MeshBaseH5_SU; //slop up
	[SerializeField]
	public Mesh MeshBaseH0_T, MeshBaseH1_T, MeshBaseH2_T, MeshBaseH3_T, MeshBaseH4_T, MeshBaseH5_T; //tri
	[SerializeField]
	public Mesh MeshBaseH0_B, MeshBaseH1_B, MeshBaseH2_B, MeshBaseH3_B, MeshBaseH4_B, MeshBaseH5_B; //box

	/// <summary>
	/// One plane per mesh above, matched by the same H index and suffix. The initializers create
	/// every plane up front, so Init can pass each one straight to AddMeshToMeshPlane without
	/// allocating.
	/// </summary>
	public MeshPlane MeshPlaneBaseH0_S = new MeshPlane();
	public MeshPlane MeshPlaneBaseH1_S = new MeshPlane();
	public MeshPlane MeshPlaneBaseH2_S = new MeshPlane();
	public MeshPlane MeshPlaneBaseH3_S = new MeshPlane();
	public MeshPlane MeshPlaneBaseH4_S = new MeshPlane();
	public MeshPlane MeshPlaneBaseH5_S = new MeshPlane();
	public MeshPlane MeshPlaneBaseH0_SD = new MeshPlane();
	public MeshPlane MeshPlaneBaseH1_SD = new MeshPlane();
	public MeshPlane MeshPlaneBaseH2_SD = new MeshPlane();
	public MeshPlane MeshPlaneBaseH3_SD = new MeshPlane();
	public MeshPlane MeshPlaneBaseH4_SD = new MeshPlane();
	public MeshPlane MeshPlaneBaseH5_SD = new MeshPlane();
	public MeshPlane MeshPlaneBaseH0_SU = new MeshPlane();
	public MeshPlane MeshPlaneBaseH1_SU = new MeshPlane();
	public MeshPlane MeshPlaneBaseH2_SU = new MeshPlane();
	public MeshPlane MeshPlaneBaseH3_SU = new MeshPlane();
	public MeshPlane MeshPlaneBaseH4_SU = new MeshPlane();
	public MeshPlane MeshPlaneBaseH5_SU = new MeshPlane();
	public MeshPlane MeshPlaneBaseH0_T = new MeshPlane();
	public MeshPlane MeshPlaneBaseH1_T = new MeshPlane();
	public MeshPlane MeshPlaneBaseH2_T = new MeshPlane();
	public MeshPlane MeshPlaneBaseH3_T = new MeshPlane();
	public MeshPlane MeshPlaneBaseH4_T = new MeshPlane();
	public MeshPlane MeshPlaneBaseH5_T = new MeshPlane();
	public MeshPlane MeshPlaneBaseH0_B = new MeshPlane();
	public MeshPlane MeshPlaneBaseH1_B = new MeshPlane();
	public MeshPlane MeshPlaneBaseH2_B = new MeshPlane();
	public MeshPlane MeshPlaneBaseH3_B = new MeshPlane();
	public MeshPlane MeshPlaneBaseH4_B = new MeshPlane();
	public MeshPlane MeshPlaneBaseH5_B = new MeshPlane();

    /// <summary>
    /// Makes 30 calls, one per H index in each of the five shape groups, in the order straight,
    /// slop down, slop up, tri, box. Each call gets only the mesh and plane that share a name
    /// suffix, so a mismatched pair here would fill the wrong plane. Nothing here checks for null,
    /// so a mesh slot left empty in the Inspector reaches AddMeshToMeshPlane as null.
    /// </summary>
    public void Init()
    {
        //straight
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH0_S, MeshPlaneBaseH0_S);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH1_S, MeshPlaneBaseH1_S);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH2_S, MeshPlaneBaseH2_S);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH3_S, MeshPlaneBaseH3_S);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH4_S, MeshPlaneBaseH4_S);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH5_S, MeshPlaneBaseH5_S);
        //slop down
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH0_SD, MeshPlaneBaseH0_SD);
        // Same H0 to H5 walk as the straight group, now over the _SD meshes and planes.
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH1_SD, MeshPlaneBaseH1_SD);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH2_SD, MeshPlaneBaseH2_SD);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH3_SD, MeshPlaneBaseH3_SD);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH4_SD, MeshPlaneBaseH4_SD);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH5_SD, MeshPlaneBaseH5_SD);
        //slop Up
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH0_SU, MeshPlaneBaseH0_SU);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH1_SU, MeshPlaneBaseH1_SU);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH2_SU, MeshPlaneBaseH2_SU);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH3_SU, MeshPlaneBaseH3_SU);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH4_SU, MeshPlaneBaseH4_SU);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH5_SU, MeshPlaneBaseH5_SU);
        //tri
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH0_T, MeshPlaneBaseH0_T);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH1_T, MeshPlaneBaseH1_T);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH2_T, MeshPlaneBaseH2_T);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH3_T, MeshPlaneBaseH3_T);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH4_T, MeshPlaneBaseH4_T);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH5_T, MeshPlaneBaseH5_T);
        //box
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH0_B, MeshPlaneBaseH0_B);
        // The box group ends the sequence; after it, each of the 30 base planes has been passed to
        // AddMeshToMeshPlane once for this Init call.
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH1_B, MeshPlaneBaseH1_B);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH2_B, MeshPlaneBaseH2_B);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH3_B, MeshPlaneBaseH3_B);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH4_B, MeshPlaneBaseH4_B);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseH5_B, MeshPlaneBaseH5_B);
    }
}

//sector mesh roof side
[Serializable]
public class MeshPlanesInfoRoofSide
{
    /// <summary>
    /// Six side meshes: four with an S prefix (SB, ST, SU, SD) plus the tri and box variants.
    /// Unlike the base pieces, none of them has an H index.
    /// </summary>
    [SerializeField]
    public Mesh MeshSide_SB, MeshSide_ST, MeshSide_SU, MeshSide_SD;
    [SerializeField]
    public Mesh MeshSide_T, MeshSide_B;

    /// <summary>
    /// Planes match the side meshes one to one by suffix.
    /// </summary>
    public MeshPlane MeshPlaneSide_SB = new MeshPlane();
    public MeshPlane MeshPlaneSide_ST = new MeshPlane();
    public MeshPlane MeshPlaneSide_SU = new MeshPlane();
    public MeshPlane MeshPlaneSide_SD = new MeshPlane();
    public MeshPlane MeshPlaneSide_T = new MeshPlane();
    public MeshPlane MeshPlaneSide_B = new MeshPlane();

    /// <summary>
    /// Pairs each of the six side meshes with the plane of the same suffix, in declaration order.
    /// </summary>
    public void Init()
    {
        TerrainMeshCreator.AddMeshToMeshPlane(MeshSide_SB, MeshPlaneSide_SB);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshSide_ST, MeshPlaneSide_ST);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshSide_SU, MeshPlaneSide_SU);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshSide_SD, MeshPlaneSide_SD);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshSide_T, MeshPlaneSide_T);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshSide_B, MeshPlaneSide_B);
    }
}

//sector mesh roof tile
[Serializable]
public class MeshPlanesInfoRoofTile
{
    /// <summary>
    /// The tile holder has just one mesh and one plane, so its Init is a single call.
    /// </summary>
    [SerializeField]
    public Mesh MeshTile_T;
    public MeshPlane MeshPlaneTile_T = new MeshPlane();

    public void Init()
    {
        TerrainMeshCreator.AddMeshToMeshPlane(MeshTile_T, MeshPlaneTile_T);
    }
}

//sector mesh roof over
[Serializable]
public class MeshPlanesInfoRoofOver
{
    /// <summary>
    /// Sixteen overhang meshes. First come eight straight ones, one for front, right, back and left
    /// and the four diagonals between them. Then come four slop-down and four slop-up corners. The
    /// long declaration carries one [SerializeField] for all sixteen names.
    /// </summary>
    [SerializeField]
    public Mesh MeshOver_S_F, MeshOver_S_FR, MeshOver_S_R, MeshOver_S_BR, MeshOver_S_B, MeshOver_S_BL, MeshOver_S_L, MeshOver_S_FL, MeshOver_SD_FL, MeshOver_SD_FR, MeshOver_SD_BL, MeshOver_SD_BR,
        MeshOver_SU_FL, MeshOver_SU_FR, MeshOver_SU_BL, MeshOver_SU_BR;
    /// <summary>
    /// The tri and box overhang meshes each come with only an _R variant.
    /// </summary>
    [SerializeField]
    public Mesh MeshOver_T_R;
    [SerializeField]
    public Mesh MeshOver_B_R;

    public MeshPlane MeshPlaneOver_S_F = new MeshPlane(); //straight front
    public MeshPlane MeshPlaneOver_S_FR = new MeshPlane(); //straight front right
	public MeshPlane MeshPlaneOver_S_R = new MeshPlane(); //straight right
    public MeshPlane MeshPlaneOver_S_BR = new MeshPlane(); //straight back right
    public MeshPlane MeshPlaneOver_S_B = new MeshPlane(); //straight back
    public MeshPlane MeshPlaneOver_S_BL = new MeshPlane(); //straight back left
    public MeshPlane MeshPlaneOver_S_L = new MeshPlane(); //straight left
    public MeshPlane MeshPlaneOver_S_FL = new MeshPlane(); //straight front left
    public MeshPlane MeshPlaneOver_SD_FL = new MeshPlane(); //Slop down (yScale=-1) front left
    public MeshPlane MeshPlaneOver_SD_FR = new MeshPlane(); //Slop down (yScale=-1) front right
    public MeshPlane MeshPlaneOver_SD_BL = new MeshPlane(); //Slop down (yScale=-1) back left
    public MeshPlane MeshPlaneOver_SD_BR = new MeshPlane(); //Slop down (yScale=-1) back right
    public MeshPlane MeshPlaneOver_SU_FL = new MeshPlane(); //Slop up front left
    public MeshPlane MeshPlaneOver_SU_FR = new MeshPlane(); //Slop up front right
    public MeshPlane MeshPlaneOver_SU_BL = new MeshPlane(); //Slop up back left
    public MeshPlane MeshPlaneOver_SU_BR = new MeshPlane(); //Slop up back right

    /// <summary>
    /// Planes for the two _R meshes, kept apart from the straight and slop groups above.
    /// </summary>
    public MeshPlane MeshPlaneOver_T_R = new MeshPlane();
    public MeshPlane MeshPlaneOver_B_R = new MeshPlane();

    /// <summary>
    /// Makes 18 calls, one per overhang mesh, in the order the planes are declared. It goes round
    /// the eight straight directions from front through right, back and left, then the slop-down
    /// corners, the slop-up corners, and the tri and box pieces.
    /// </summary>
    public void Init()
    {
        TerrainMeshCreator.AddMeshToMeshPlane(MeshOver_S_F, MeshPlaneOver_S_F);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshOver_S_FR, MeshPlaneOver_S_FR);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshOver_S_R, MeshPlaneOver_S_R);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshOver_S_BR, MeshPlaneOver_S_BR);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshOver_S_B, MeshPlaneOver_S_B);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshOver_S_BL, MeshPlaneOver_S_BL);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshOver_S_L, MeshPlaneOver_S_L);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshOver_S_FL, MeshPlaneOver_S_FL);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshOver_SD_FL, MeshPlaneOver_SD_FL);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshOver_SD_FR, MeshPlaneOver_SD_FR);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshOver_SD_BL, MeshPlaneOver_SD_BL);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshOver_SD_BR, MeshPlaneOver_SD_BR);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshOver_SU_FL, MeshPlaneOver_SU_FL);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshOver_SU_FR, MeshPlaneOver_SU_FR);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshOver_SU_BL, MeshPlaneOver_SU_BL);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshOver_SU_BR, MeshPlaneOver_SU_BR);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshOver_T_R, MeshPlaneOver_T_R);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshOver_B_R, MeshPlaneOver_B_R);
    }
}

//powercables
[Serializable]
public class MeshPlanesInfoPowerCable
{
    /// <summary>
    /// The power cable meshes fall into four groups by prefix: nine with M_, twelve with S_, four
    /// with WU_, and one Null mesh. Each is a separate declaration with its own [SerializeField].
    /// </summary>
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_M_Single;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_M_Straight;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_M_Corner;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_M_Tri;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_M_All;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_M_WallUp;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_M_WallDown;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_M_WallUpDown;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_M_WallSlot;

    /// <summary>
    /// The S_ meshes come in six Open and Closed pairs: straight, short, corner down, corner up,
    /// and the wall up and wall down straight shapes.
    /// </summary>
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_S_Straight_Open;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_S_Straight_Closed;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_S_Short_Open;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_S_Short_Closed;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_S_CornerDown_Open;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_S_CornerDown_Closed;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_S_CornerUp_Open;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_S_CornerUp_Closed;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_S_WallUp_Straight_Open;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_S_WallUp_Straight_Closed;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_S_WallDown_Straight_Open;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_S_WallDown_Straight_Closed;

    /// <summary>
    /// The WU_ group has two Open/Closed pairs, for the wall up and wall down short pieces.
    /// </summary>
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_WU_WallUp_Short_Open;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_WU_WallUp_Short_Closed;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_WU_WallDown_Short_Open;
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_WU_WallDown_Short_Closed;

    /// <summary>
    /// MeshPowerCable_Null is an ordinary mesh slot like the others. Init passes it to
    /// AddMeshToMeshPlane the same way, with no special case.
    /// </summary>
    [SerializeField]
    public UnityEngine.Mesh MeshPowerCable_Null;

    /// <summary>
    /// Twenty-six planes, one per cable mesh, declared in the same group order as the meshes.
    /// </summary>
    public MeshPlane MeshPlanePowerCable_M_Single = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_M_Straight = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_M_Corner = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_M_Tri = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_M_All = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_M_WallUp = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_M_WallDown = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_M_WallUpDown = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_M_WallSlot = new MeshPlane();

    public MeshPlane MeshPlanePowerCable_S_Straight_Open = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_S_Straight_Closed = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_S_Short_Open = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_S_Short_Closed = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_S_CornerDown_Open = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_S_CornerDown_Closed = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_S_CornerUp_Open = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_S_CornerUp_Closed = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_S_WallUp_Straight_Open = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_S_WallUp_Straight_Closed = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_S_WallDown_Straight_Open = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_S_WallDown_Straight_Closed = new MeshPlane();

    public MeshPlane MeshPlanePowerCable_WU_WallUp_Short_Open = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_WU_WallUp_Short_Closed = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_WU_WallDown_Short_Open = new MeshPlane();
    public MeshPlane MeshPlanePowerCable_WU_WallDown_Short_Closed = new MeshPlane();

    public MeshPlane MeshPlanePowerCable_Null = new MeshPlane();

    /// <summary>
    /// Pairs all 26 cable meshes with their planes group by group: M_, then S_, then WU_, with the
    /// Null piece last. Adding a cable mesh needs a field, a plane and a line here, or the new
    /// plane keeps only its empty constructor lists.
    /// </summary>
    public void Init() {
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_M_Single, MeshPlanePowerCable_M_Single);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_M_Straight, MeshPlanePowerCable_M_Straight);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_M_Corner, MeshPlanePowerCable_M_Corner);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_M_Tri, MeshPlanePowerCable_M_Tri);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_M_All, MeshPlanePowerCable_M_All);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_M_WallUp, MeshPlanePowerCable_M_WallUp);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_M_WallDown, MeshPlanePowerCable_M_WallDown);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_M_WallUpDown, MeshPlanePowerCable_M_WallUpDown);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_M_WallSlot, MeshPlanePowerCable_M_WallSlot);

        // S_ group: each Open mesh is passed just before its Closed partner.
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_S_Straight_Open, MeshPlanePowerCable_S_Straight_Open);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_S_Straight_Closed, MeshPlanePowerCable_S_Straight_Closed);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_S_Short_Open, MeshPlanePowerCable_S_Short_Open);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_S_Short_Closed, MeshPlanePowerCable_S_Short_Closed);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_S_CornerDown_Open, MeshPlanePowerCable_S_CornerDown_Open);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_S_CornerDown_Closed, MeshPlanePowerCable_S_CornerDown_Closed);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_S_CornerUp_Open, MeshPlanePowerCable_S_CornerUp_Open);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_S_CornerUp_Closed, MeshPlanePowerCable_S_CornerUp_Closed);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_S_WallUp_Straight_Open, MeshPlanePowerCable_S_WallUp_Straight_Open);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_S_WallUp_Straight_Closed, MeshPlanePowerCable_S_WallUp_Straight_Closed);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_S_WallDown_Straight_Open, MeshPlanePowerCable_S_WallDown_Straight_Open);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_S_WallDown_Straight_Closed, MeshPlanePowerCable_S_WallDown_Straight_Closed);

        // WU_ group, again Open before Closed for each piece.
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_WU_WallUp_Short_Open, MeshPlanePowerCable_WU_WallUp_Short_Open);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_WU_WallUp_Short_Closed, MeshPlanePowerCable_WU_WallUp_Short_Closed);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_WU_WallDown_Short_Open, MeshPlanePowerCable_WU_WallDown_Short_Open);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_WU_WallDown_Short_Closed, MeshPlanePowerCable_WU_WallDown_Short_Closed);

        TerrainMeshCreator.AddMeshToMeshPlane(MeshPowerCable_Null, MeshPlanePowerCable_Null);
    }
}

//Fence
[Serializable]
public class MeshPlanesInfoFence
{
    /// <summary>
    /// Four fence meshes: a normal base, an open and a closed plank, and a top.
    /// </summary>
    [SerializeField]
    public Mesh MeshBaseNormal;
    [SerializeField]
    public Mesh MeshBasePlankOpen;
    [SerializeField]
    public Mesh MeshBasePlankClosed;
    [SerializeField]
    public Mesh MeshBaseTop;

    public MeshPlane MeshPlaneBaseNormal = new MeshPlane();
    /// <summary>
    /// The plank planes drop the Base part of their meshes' names, so MeshBasePlankOpen fills
    /// MeshPlanePlankOpen. The pairing is set by the calls in Init, not by the names.
    /// </summary>
    public MeshPlane MeshPlanePlankOpen = new MeshPlane();
    public MeshPlane MeshPlanePlankClosed = new MeshPlane();
    public MeshPlane MeshPlaneBaseTop = new MeshPlane();

    /// <summary>
    /// Pairs the four fence meshes with their planes in declaration order.
    /// </summary>
    public void Init()
    {
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseNormal, MeshPlaneBaseNormal);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBasePlankOpen, MeshPlanePlankOpen);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBasePlankClosed, MeshPlanePlankClosed);
        TerrainMeshCreator.AddMeshToMeshPlane(MeshBaseTop, MeshPlaneBaseTop);
    }
}

//GENERIC
[Serializable]
public partial class MeshPlane {
	/// <summary>
	/// Index list for the plane; it starts empty like the other four lists.
	/// </summary>
	public List<int> Indices;
	/// <summary>
	/// The constructor creates all five lists empty. Every plane made through it, including each
	/// field initializer in the holder classes, can therefore be filled or read without a null
	/// check on these lists.
	/// </summary>
	public MeshPlane () {
		Indices = new List<int>();
		Vertices = new List<Vector3>();
		Normals = new List<Vector3>();
		UVs = new List<Vector2>();
		UV2s = new List<Vector2>();
	}
}
