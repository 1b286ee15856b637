/*
 * Converts networked game messages to and from bytes on UNET's NetworkWriter and NetworkReader:
 * building placement and build-component updates, client and lobby details, images, and combat
 * spawns. Each message type has a _Write method and a _Read method. The reader must take fields in
 * exactly the writer's order, because the stream holds no field names or tags. Composite messages
 * call the helpers for their nested structs and arrays in place, so those bytes sit inline between
 * the parent's fields. Ints go through packed unsigned encodings and come back through casts,
 * enums go as fixed 4-byte ints, and arrays carry a UInt16 count before their elements.
 */
namespace Unity
{
  using System;
  using UnityEngine;
  using UnityEngine.Networking;
  using UnityEngine.Events;

  public partial class GeneratedNetworkCode
  {
    /// <summary>
    /// Writes TimeStamp, then NTIdentityIDBuildComponent, then Index as packed integers. Packed
    /// values are variable length, so a small Index such as 5 takes one byte, while larger values
    /// take more.
    /// </summary>
    public static void _WriteNTS_BuildComponentDisposalDestroyItem_None(NetworkWriter writer, NTS_BuildComponentDisposalDestroyItem value)
    {
      // The long is cast to ulong, so a negative timestamp becomes a very large unsigned number
      // and uses the widest packed form; the reader's (long) cast restores the original value.
      writer.WritePackedUInt64((ulong) value.TimeStamp);
      writer.WritePackedUInt32((uint) value.NTIdentityIDBuildComponent);
      writer.WritePackedUInt32((uint) value.Index);
    }

    /// <summary>
    /// Reads the three fields back in the writer's order; each cast reverses the unsigned
    /// conversion made on write.
    /// </summary>
    public static NTS_BuildComponentDisposalDestroyItem _ReadNTS_BuildComponentDisposalDestroyItem_None(NetworkReader reader)
    {
      return new NTS_BuildComponentDisposalDestroyItem{ TimeStamp = (long) reader.ReadPackedUInt64(), NTIdentityIDBuildComponent = (int) reader.ReadPackedUInt32(), Index = (int) reader.ReadPackedUInt32() };
    }

    /// <summary>
    /// Same leading pair as the other component messages (TimeStamp, component id), followed by
    /// CardGameID and IsInvalid.
    /// </summary>
    public static void _WriteNTS_BuildComponentEntertainmentUpdateAny_None(NetworkWriter writer, NTS_BuildComponentEntertainmentUpdateAny value)
    {
      writer.WritePackedUInt64((ulong) value.TimeStamp);
      writer.WritePackedUInt32((uint) value.NTIdentityIDBuildComponent);
      writer.WritePackedUInt32((uint) value.CardGameID);
      // IsInvalid is an int rather than a bool, so it goes through the packed path, and any int
      // value, including negatives, survives the round trip.
      writer.WritePackedUInt32((uint) value.IsInvalid);
    }

    public static NTS_BuildComponentEntertainmentUpdateAny _ReadNTS_BuildComponentEntertainmentUpdateAny_None(NetworkReader reader)
    {
      return new NTS_BuildComponentEntertainmentUpdateAny{ TimeStamp = (long) reader.ReadPackedUInt64(), NTIdentityIDBuildComponent = (int) reader.ReadPackedUInt32(), CardGameID = (int) reader.ReadPackedUInt32(), IsInvalid = (int) reader.ReadPackedUInt32() };
    }

    /// <summary>
    /// Here the NPC id comes before the component id, unlike the neighbouring messages, so any
    /// change to this order must be made in the matching reader too. The two bools follow the
    /// packed ints.
    /// </summary>
    public static void _WriteNTS_BuildComponentEntertainmentLinkNpc_None(NetworkWriter writer, NTS_BuildComponentEntertainmentLinkNpc value)
    {
      writer.WritePackedUInt64((ulong) value.TimeStamp);
      writer.WritePackedUInt32((uint) value.NTidentityIDNpc);
      writer.WritePackedUInt32((uint) value.NTIdentityIDBuildComponent);
      writer.WritePackedUInt32((uint) value.SlotIndex);
      writer.Write(value.IsLink);
      writer.Write(value.IsFinished);
    }

    /// <summary>
    /// Reconstructs the link message. IsLink and IsFinished are read with ReadBoolean in the same
    /// order they were written.
    /// </summary>
    public static NTS_BuildComponentEntertainmentLinkNpc _ReadNTS_BuildComponentEntertainmentLinkNpc_None(NetworkReader reader)
    {
      return new NTS_BuildComponentEntertainmentLinkNpc{ TimeStamp = (long) reader.ReadPackedUInt64(), NTidentityIDNpc = (int) reader.ReadPackedUInt32(), NTIdentityIDBuildComponent = (int) reader.ReadPackedUInt32(), SlotIndex = (int) reader.ReadPackedUInt32(), IsLink = reader.ReadBoolean(), IsFinished = reader.ReadBoolean() };
    }

    /// <summary>
    /// Time is a float written through Write(float), a fixed-size field rather than a packed one;
    /// it goes last, after the IsBlocked bool.
    /// </summary>
    public static void _WriteNTS_BuildComponentEntertainmentSetBlocked_None(NetworkWriter writer, NTS_BuildComponentEntertainmentSetBlocked value)
    {
      writer.WritePackedUInt64((ulong) value.TimeStamp);
      writer.WritePackedUInt32((uint) value.NTIdentityIDBuildComponent);
      writer.Write(value.IsBlocked);
      writer.Write(value.Time);
    }

    /// <summary>
    /// Reads the fields back in the writer's order, ending with ReadSingle for Time.
    /// </summary>
    public static NTS_BuildComponentEntertainmentSetBlocked _ReadNTS_BuildComponentEntertainmentSetBlocked_None(NetworkReader reader)
    {
      return new NTS_BuildComponentEntertainmentSetBlocked{ TimeStamp = (long) reader.ReadPackedUInt64(), NTIdentityIDBuildComponent = (int) reader.ReadPackedUInt32(), IsBlocked = reader.ReadBoolean(), Time = reader.ReadSingle() };
    }

    /// <summary>
    /// The nested NTS_NpcSkillSyncInfo is written inline right after State, through its own helper.
    /// </summary>
    public static void _WriteNTS_BuildComponentSpaceProgramUpdate_None(NetworkWriter writer, NTS_BuildComponentSpaceProgramUpdate value)
    {
      writer.WritePackedUInt64((ulong) value.TimeStamp);
      writer.WritePackedUInt32((uint) value.NTIdentityIDBuildComponent);
      writer.WritePackedUInt32((uint) value.State);
      _WriteNTS_NpcSkillSyncInfo_None(writer, value.NTS_NpcSkillSyncInfo);
    }

    public static NTS_BuildComponentSpaceProgramUpdate _ReadNTS_BuildComponentSpaceProgramUpdate_None(NetworkReader reader)
    {
      // The nested skill-sync reader runs last, matching the writer, because the initializer
      // evaluates its reads from left to right.
      return new NTS_BuildComponentSpaceProgramUpdate{ TimeStamp = (long) reader.ReadPackedUInt64(), NTIdentityIDBuildComponent = (int) reader.ReadPackedUInt32(), State = (int) reader.ReadPackedUInt32(), NTS_NpcSkillSyncInfo = _ReadNTS_NpcSkillSyncInfo_None(reader) };
    }

    /// <summary>
    /// Unlike most messages here, this one carries no TimeStamp: only the component id, then
    /// HitPosition as a Vector3.
    /// </summary>
    public static void _WriteNTS_BuildComponentArtillerySetSettingsClient_None(NetworkWriter writer, NTS_BuildComponentArtillerySetSettingsClient value)
    {
      writer.WritePackedUInt32((uint) value.NTIdentityIDBuildComponent);
      writer.Write(value.HitPosition);
    }

    public static NTS_BuildComponentArtillerySetSettingsClient _ReadNTS_BuildComponentArtillerySetSettingsClient_None(NetworkReader reader)
    {
      // Reads the id, then ReadVector3 for the hit position, mirroring the two writes.
      return new NTS_BuildComponentArtillerySetSettingsClient{ NTIdentityIDBuildComponent = (int) reader.ReadPackedUInt32(), HitPosition = reader.ReadVector3() };
    }

    /// <summary>
    /// Writes an int array as a UInt16 element count followed by each element as a packed UInt32.
    /// </summary>
    public static void _WriteArrayInt32ForFloor_None(NetworkWriter writer, int[] value)
    {
      // A null array is sent as a count of 0, so on the wire it looks the same as an empty array.
      if(value == null)
      {
        writer.Write((System.UInt16)0);
        return;
      }
      // The length is cast to UInt16, so arrays must hold 0 to 65535 entries for the count to
      // describe the elements that follow.
      System.UInt16 num1 = (System.UInt16)value.Length;
      writer.Write(num1);
      for(System.UInt16 index = 0; index < value.Length; ++index)
      {
        // Negative ids are cast to large unsigned values here and restored by the int cast on the
        // reading side.
        writer.WritePackedUInt32((uint) value[index]);
      }
    }

    /// <summary>
    /// Floor message field order: TimeStamp, IsInstantBuild, OwnerID, Priority, the start and end
    /// terrain blocks, ItemID, the index bytes, and the id array.
    /// </summary>
    public static void _WriteNTS_BuildFloorInfoTotal_None(NetworkWriter writer, NTS_BuildFloorInfoTotal value)
    {
      writer.WritePackedUInt64((ulong) value.TimeStamp);
      writer.Write(value.IsInstantBuild);
      writer.WritePackedUInt32((uint) value.OwnerID);
      // Priority is a byte on the struct. It is widened to uint for packing, and the reader
      // narrows it back with (byte), so only values 0 to 255 exist.
      writer.WritePackedUInt32((uint) value.Priority);
      writer.WritePackedUInt32((uint) value.TerrainBlockStart);
      writer.WritePackedUInt32((uint) value.TerrainBlockEnd);
      writer.WritePackedUInt32((uint) value.ItemID);
      // WriteBytesFull writes the byte array with a length prefix; the reader consumes it with
      // ReadBytesAndSize at the same position.
      writer.WriteBytesFull(value.NTIdentityIdIndices);
      // The id array uses the floor-specific writer, while _ReadNTS_BuildFloorInfoTotal_None reads
      // it back with _ReadArrayInt32_None.
      _WriteArrayInt32ForFloor_None(writer, value.NTIdentityIds);
    }

    public static NTS_BuildFloorInfoTotal _ReadNTS_BuildFloorInfoTotal_None(NetworkReader reader)
    {
      // Mirrors the floor writer field by field, including the (byte) narrowing of Priority.
      return new NTS_BuildFloorInfoTotal{ TimeStamp = (long) reader.ReadPackedUInt64(), IsInstantBuild = reader.ReadBoolean(), OwnerID = (int) reader.ReadPackedUInt32(), Priority = (byte) reader.ReadPackedUInt32(), TerrainBlockStart = (int) reader.ReadPackedUInt32(), TerrainBlockEnd = (int) reader.ReadPackedUInt32(), ItemID = (int) reader.ReadPackedUInt32(), NTIdentityIdIndices = reader.ReadBytesAndSize(), NTIdentityIds = _ReadArrayInt32_None(reader) };
    }

    /// <summary>
    /// X, Y and Z are shorts widened to uint. For example, -1 becomes 4294967295 when written and
    /// is cut back to -1 by the reader's (short) cast.
    /// </summary>
    public static void _WriteNTS_TerrainBlock_None(NetworkWriter writer, NTS_TerrainBlock value)
    {
      writer.WritePackedUInt32((uint) value.X);
      writer.WritePackedUInt32((uint) value.Y);
      writer.WritePackedUInt32((uint) value.Z);
    }

    /// <summary>
    /// One wall segment: its network id, then its terrain block coordinates written inline.
    /// </summary>
    public static void _WriteNTS_BuildWallInfoSingle_None(NetworkWriter writer, NTS_BuildWallInfoSingle value)
    {
      writer.WritePackedUInt32((uint) value.NTIdentidyID);
      _WriteNTS_TerrainBlock_None(writer, value.TerrainBlockIndex);
    }

    /// <summary>
    /// Wall segment array: a UInt16 count, then each segment. A null array is written with a count
    /// of 0.
    /// </summary>
    public static void _WriteArrayNTS_BuildWallInfoSingle_None(NetworkWriter writer, NTS_BuildWallInfoSingle[] value)
    {
      if(value == null)
      {
        writer.Write((System.UInt16)0);
        return;
      }
      System.UInt16 num1 = (System.UInt16)value.Length;
      writer.Write(num1);
      for(System.UInt16 index = 0; index < value.Length; ++index)
      {
        _WriteNTS_BuildWallInfoSingle_None(writer, value[index]);
      }
    }

    /// <summary>
    /// In the wall message ItemID comes before OwnerID, the reverse of the floor message, so orders
    /// cannot be copied from one message type to another.
    /// </summary>
    public static void _WriteNTS_BuildWallInfoTotal_None(NetworkWriter writer, NTS_BuildWallInfoTotal value)
    {
      writer.WritePackedUInt64((ulong) value.TimeStamp);
      writer.Write(value.IsInstantBuild);
      writer.WritePackedUInt32((uint) value.ItemID);
      writer.WritePackedUInt32((uint) value.OwnerID);
      writer.WritePackedUInt32((uint) value.Priority);
      writer.WritePackedUInt32((uint) value.MaterialID0);
      writer.WritePackedUInt32((uint) value.MaterialID1);
      // OffSet is a Vector3 written as fixed floats, and it comes before the rotation enum.
      writer.Write(value.OffSet);
      // The rotation enum travels as a plain 4-byte int, not a packed one, and must be read with
      // ReadInt32.
      writer.Write((int) value.RotationType);
      _WriteArrayNTS_BuildWallInfoSingle_None(writer, value.NTS_BuildWallInfosSingle);
    }

    /// <summary>
    /// Reads X, Y and Z in order. The (short) casts keep only the low 16 bits of each packed value.
    /// </summary>
    public static NTS_TerrainBlock _ReadNTS_TerrainBlock_None(NetworkReader reader)
    {
      return new NTS_TerrainBlock{ X = (short) reader.ReadPackedUInt32(), Y = (short) reader.ReadPackedUInt32(), Z = (short) reader.ReadPackedUInt32() };
    }

    /// <summary>
    /// Reads the id, then the nested terrain block, matching the wall-single writer.
    /// </summary>
    public static NTS_BuildWallInfoSingle _ReadNTS_BuildWallInfoSingle_None(NetworkReader reader)
    {
      return new NTS_BuildWallInfoSingle{ NTIdentidyID = (int) reader.ReadPackedUInt32(), TerrainBlockIndex = _ReadNTS_TerrainBlock_None(reader) };
    }

    /// <summary>
    /// A count of 0 returns a new empty array, so a wall list that was null on the sender arrives
    /// as empty rather than null.
    /// </summary>
    public static NTS_BuildWallInfoSingle[] _ReadArrayNTS_BuildWallInfoSingle_None(NetworkReader reader)
    {
      System.UInt16 count = reader.ReadUInt16();
      if(count == 0) return new NTS_BuildWallInfoSingle[0];
      NTS_BuildWallInfoSingle[] BuildArray = new NTS_BuildWallInfoSingle[count];
      for (int i = 0; i < count; i++)
      {
        BuildArray[i] = _ReadNTS_BuildWallInfoSingle_None(reader);
      }
      return BuildArray;
    }

    public static NTS_BuildWallInfoTotal _ReadNTS_BuildWallInfoTotal_None(NetworkReader reader)
    {
      // The ReadInt32 result is cast straight to ROATATION_TYPE. C# allows any int there, so a
      // value outside the enum's members still becomes an enum value.
      return new NTS_BuildWallInfoTotal{ TimeStamp = (long) reader.ReadPackedUInt64(), IsInstantBuild = reader.ReadBoolean(), ItemID = (int) reader.ReadPackedUInt32(), OwnerID = (int) reader.ReadPackedUInt32(), Priority = (byte) reader.ReadPackedUInt32(), MaterialID0 = (int) reader.ReadPackedUInt32(), MaterialID1 = (int) reader.ReadPackedUInt32(), OffSet = reader.ReadVector3(), RotationType = (BuildComponentBase.ROATATION_TYPE) reader.ReadInt32(), NTS_BuildWallInfosSingle = _ReadArrayNTS_BuildWallInfoSingle_None(reader) };
    }

    /// <summary>
    /// Unlike the wall, furniture and fence singles, a cable's TerrainBlockIndex is a single int
    /// rather than a coordinate struct.
    /// </summary>
    public static void _WriteNTS_BuildPowerCableInfoSingle_None(NetworkWriter writer, NTS_BuildPowerCableInfoSingle value)
    {
      writer.WritePackedUInt32((uint) value.NTIdentidyID);
      writer.WritePackedUInt32((uint) value.TerrainBlockIndex);
    }

    /// <summary>
    /// Same count-prefixed layout as the other struct arrays; a null array goes out as 0.
    /// </summary>
    public static void _WriteArrayNTS_BuildPowerCableInfoSingle_None(NetworkWriter writer, NTS_BuildPowerCableInfoSingle[] value)
    {
      if(value == null)
      {
        writer.Write((System.UInt16)0);
        return;
      }
      System.UInt16 num1 = (System.UInt16)value.Length;
      writer.Write(num1);
      for(System.UInt16 index = 0; index < value.Length; ++index)
      {
        _WriteNTS_BuildPowerCableInfoSingle_None(writer, value[index]);
      }
    }

    /// <summary>
    /// After the cable list, the nested power-system changes are written last, and the reader must
    /// consume them in that same final position.
    /// </summary>
    public static void _WriteNTS_BuildPowerCableInfoTotal_None(NetworkWriter writer, NTS_BuildPowerCableInfoTotal value)
    {
      writer.WritePackedUInt64((ulong) value.TimeStamp);
      writer.Write(value.IsInstantBuild);
      writer.WritePackedUInt32((uint) value.OwnerID);
      writer.WritePackedUInt32((uint) value.Priority);
      // DirectionType and Type are enums written as fixed 4-byte ints, with the OffSet vector
      // between them.
      writer.Write((int) value.DirectionType);
      writer.Write(value.OffSet);
      writer.Write((int) value.Type);
      _WriteArrayNTS_BuildPowerCableInfoSingle_None(writer, value.NTS_BuildPowerCableInfosSingle);
      _WriteNTS_PowerSystemStateChanges_None(writer, value.NTS_PowerSystemStateChanges);
    }

    public static NTS_BuildPowerCableInfoSingle _ReadNTS_BuildPowerCableInfoSingle_None(NetworkReader reader)
    {
      return new NTS_BuildPowerCableInfoSingle{ NTIdentidyID = (int) reader.ReadPackedUInt32(), TerrainBlockIndex = (int) reader.ReadPackedUInt32() };
    }

    /// <summary>
    /// Reads the count, then that many cable singles; a count of 0 gives an empty array.
    /// </summary>
    public static NTS_BuildPowerCableInfoSingle[] _ReadArrayNTS_BuildPowerCableInfoSingle_None(NetworkReader reader)
    {
      System.UInt16 count = reader.ReadUInt16();
      if(count == 0) return new NTS_BuildPowerCableInfoSingle[0];
      NTS_BuildPowerCableInfoSingle[] BuildArray = new NTS_BuildPowerCableInfoSingle[count];
      for (int i = 0; i < count; i++)
      {
        BuildArray[i] = _ReadNTS_BuildPowerCableInfoSingle_None(reader);
      }
      return BuildArray;
    }

    public static NTS_BuildPowerCableInfoTotal _ReadNTS_BuildPowerCableInfoTotal_None(NetworkReader reader)
    {
      // Reads fields in writer order, casting the two int fields back to
      // BuildingManager.DIRECTION_TYPE and BuildComponentPowerCable.TYPE.
      return new NTS_BuildPowerCableInfoTotal{ TimeStamp = (long) reader.ReadPackedUInt64(), IsInstantBuild = reader.ReadBoolean(), OwnerID = (int) reader.ReadPackedUInt32(), Priority = (byte) reader.ReadPackedUInt32(), DirectionType = (BuildingManager.DIRECTION_TYPE) reader.ReadInt32(), OffSet = reader.ReadVector3(), Type = (BuildComponentPowerCable.TYPE) reader.ReadInt32(), NTS_BuildPowerCableInfosSingle = _ReadArrayNTS_BuildPowerCableInfoSingle_None(reader), NTS_PowerSystemStateChanges = _ReadNTS_PowerSystemStateChanges_None(reader) };
    }

    /// <summary>
    /// One furniture piece: its network id, then its terrain block coordinates.
    /// </summary>
    public static void _WriteNTS_BuildFurnitureInfoSingle_None(NetworkWriter writer, NTS_BuildFurnitureInfoSingle value)
    {
      writer.WritePackedUInt32((uint) value.NTIdentidyID);
      _WriteNTS_TerrainBlock_None(writer, value.TerrainBlockIndex);
    }

    public static void _WriteArrayNTS_BuildFurnitureInfoSingle_None(NetworkWriter writer, NTS_BuildFurnitureInfoSingle[] value)
    {
      if(value == null)
      {
        writer.Write((System.UInt16)0);
        return;
      }
      System.UInt16 num1 = (System.UInt16)value.Length;
      writer.Write(num1);
      for(System.UInt16 index = 0; index < value.Length; ++index)
      {
        _WriteNTS_BuildFurnitureInfoSingle_None(writer, value[index]);
      }
    }

    /// <summary>
    /// Furniture places IsMoveFurniture and BuildComponentMoveID after the nested power-system
    /// changes, so those two fields can only be read once the nested block has been fully consumed.
    /// </summary>
    public static void _WriteNTS_BuildFurnitureInfoTotal_None(NetworkWriter writer, NTS_BuildFurnitureInfoTotal value)
    {
      writer.WritePackedUInt64((ulong) value.TimeStamp);
      writer.Write(value.IsInstantBuild);
      writer.WritePackedUInt32((uint) value.ItemID);
      writer.WritePackedUInt32((uint) value.OwnerID);
      writer.WritePackedUInt32((uint) value.Priority);
      writer.Write((int) value.RotationType);
      _WriteArrayNTS_BuildFurnitureInfoSingle_None(writer, value.NTS_BuildFurnitureInfosSingle);
      _WriteNTS_PowerSystemStateChanges_None(writer, value.NTS_PowerSystemStateChanges);
      writer.Write(value.IsMoveFurniture);
      writer.WritePackedUInt32((uint) value.BuildComponentMoveID);
    }

    public static NTS_BuildFurnitureInfoSingle _ReadNTS_BuildFurnitureInfoSingle_None(NetworkReader reader)
    {
      return new NTS_BuildFurnitureInfoSingle{ NTIdentidyID = (int) reader.ReadPackedUInt32(), TerrainBlockIndex = _ReadNTS_TerrainBlock_None(reader) };
    }

    /// <summary>
    /// Builds the furniture array from a UInt16 count; zero yields an empty array.
    /// </summary>
    public static NTS_BuildFurnitureInfoSingle[] _ReadArrayNTS_BuildFurnitureInfoSingle_None(NetworkReader reader)
    {
      System.UInt16 count = reader.ReadUInt16();
      if(count == 0) return new NTS_BuildFurnitureInfoSingle[0];
      NTS_BuildFurnitureInfoSingle[] BuildArray = new NTS_BuildFurnitureInfoSingle[count];
      for (int i = 0; i < count; i++)
      {
        BuildArray[i] = _ReadNTS_BuildFurnitureInfoSingle_None(reader);
      }
      return BuildArray;
    }

    public static NTS_BuildFurnitureInfoTotal _ReadNTS_BuildFurnitureInfoTotal_None(NetworkReader reader)
    {
      // Reads each field in the furniture writer's order, ending with the move flag and the move
      // id.
      return new NTS_BuildFurnitureInfoTotal{ TimeStamp = (long) reader.ReadPackedUInt64(), IsInstantBuild = reader.ReadBoolean(), ItemID = (int) reader.ReadPackedUInt32(), OwnerID = (int) reader.ReadPackedUInt32(), Priority = (byte) reader.ReadPackedUInt32(), RotationType = (BuildComponentBase.ROATATION_TYPE) reader.ReadInt32(), NTS_BuildFurnitureInfosSingle = _ReadArrayNTS_BuildFurnitureInfoSingle_None(reader), NTS_PowerSystemStateChanges = _ReadNTS_PowerSystemStateChanges_None(reader), IsMoveFurniture = reader.ReadBoolean(), BuildComponentMoveID = (int) reader.ReadPackedUInt32() };
    }

    /// <summary>
    /// Same layout as the floor int-array writer: a UInt16 count, then packed elements, with 0
    /// written for null.
    /// </summary>
    public static void _WriteArrayInt32ForRoof_None(NetworkWriter writer, int[] value)
    {
      if(value == null)
      {
        writer.Write((System.UInt16)0);
        return;
      }
      System.UInt16 num1 = (System.UInt16)value.Length;
      writer.Write(num1);
      for(System.UInt16 index = 0; index < value.Length; ++index)
      {
        writer.WritePackedUInt32((uint) value[index]);
      }
    }

    /// <summary>
    /// Roof message: the common header, the terrain block range, four enums each written as a fixed
    /// int, then the index bytes and the id array.
    /// </summary>
    public static void _WriteNTS_BuildRoofInfoTotal_None(NetworkWriter writer, NTS_BuildRoofInfoTotal value)
    {
      writer.WritePackedUInt64((ulong) value.TimeStamp);
      writer.Write(value.IsInstantBuild);
      writer.WritePackedUInt32((uint) value.ItemID);
      writer.WritePackedUInt32((uint) value.OwnerID);
      writer.WritePackedUInt32((uint) value.Priority);
      writer.WritePackedUInt32((uint) value.TerrainBlockStart);
      writer.WritePackedUInt32((uint) value.TerrainBlockEnd);
      // RoofBuildMode, RotationType, RoofTileType and RoofHeightType must stay in this order,
      // because the reader casts each ReadInt32 to its own enum type in turn.
      writer.Write((int) value.RoofBuildMode);
      writer.Write((int) value.RotationType);
      writer.Write((int) value.RoofTileType);
      writer.Write((int) value.RoofHeightType);
      writer.WriteBytesFull(value.NTIdentityIdIndices);
      _WriteArrayInt32ForRoof_None(writer, value.NTIdentityIds);
    }

    public static NTS_BuildRoofInfoTotal _ReadNTS_BuildRoofInfoTotal_None(NetworkReader reader)
    {
      // Reads the id array with _ReadArrayInt32_None, the same reader the floor message uses.
      return new NTS_BuildRoofInfoTotal{ TimeStamp = (long) reader.ReadPackedUInt64(), IsInstantBuild = reader.ReadBoolean(), ItemID = (int) reader.ReadPackedUInt32(), OwnerID = (int) reader.ReadPackedUInt32(), Priority = (byte) reader.ReadPackedUInt32(), TerrainBlockStart = (int) reader.ReadPackedUInt32(), TerrainBlockEnd = (int) reader.ReadPackedUInt32(), RoofBuildMode = (BuildRoofManager.ROOFBUILDMODE) reader.ReadInt32(), RotationType = (BuildComponentBase.ROATATION_TYPE) reader.ReadInt32(), RoofTileType = (BuildRoofManager.ROOFTILETYPE) reader.ReadInt32(), RoofHeightType = (BuildRoofManager.ROOFHEIGHTTYPE) reader.ReadInt32(), NTIdentityIdIndices = reader.ReadBytesAndSize(), NTIdentityIds = _ReadArrayInt32_None(reader) };
    }

    /// <summary>
    /// One fence segment: its network id, then its terrain block coordinates.
    /// </summary>
    public static void _WriteNTS_BuildFenceInfoSingle_None(NetworkWriter writer, NTS_BuildFenceInfoSingle value)
    {
      writer.WritePackedUInt32((uint) value.NTIdentidyID);
      _WriteNTS_TerrainBlock_None(writer, value.TerrainBlockIndex);
    }

    /// <summary>
    /// Fence segment array: a UInt16 count, then each segment; a null array is sent as 0.
    /// </summary>
    public static void _WriteArrayNTS_BuildFenceInfoSingle_None(NetworkWriter writer, NTS_BuildFenceInfoSingle[] value)
    {
      if(value == null)
      {
        writer.Write((System.UInt16)0);
        return;
      }
      System.UInt16 num1 = (System.UInt16)value.Length;
      writer.Write(num1);
      for(System.UInt16 index = 0; index < value.Length; ++index)
      {
        _WriteNTS_BuildFenceInfoSingle_None(writer, value[index]);
      }
    }

    /// <summary>
    /// Fence order matches the wall message except that the wall's two material ids are absent:
    /// header, OffSet, rotation int, then the segments.
    /// </summary>
    public static void _WriteNTS_BuildFenceInfoTotal_None(NetworkWriter writer, NTS_BuildFenceInfoTotal value)
    {
      writer.WritePackedUInt64((ulong) value.TimeStamp);
      writer.Write(value.IsInstantBuild);
      writer.WritePackedUInt32((uint) value.ItemID);
      writer.WritePackedUInt32((uint) value.OwnerID);
      writer.WritePackedUInt32((uint) value.Priority);
      writer.Write(value.OffSet);
      writer.Write((int) value.RotationType);
      _WriteArrayNTS_BuildFenceInfoSingle_None(writer, value.NTS_BuildFenceInfoSingles);
    }

    public static NTS_BuildFenceInfoSingle _ReadNTS_BuildFenceInfoSingle_None(NetworkReader reader)
    {
      return new NTS_BuildFenceInfoSingle{ NTIdentidyID = (int) reader.ReadPackedUInt32(), TerrainBlockIndex = _ReadNTS_TerrainBlock_None(reader) };
    }

    /// <summary>
    /// Reads the count, then each fence single in turn; a count of 0 returns an empty array.
    /// </summary>
    public static NTS_BuildFenceInfoSingle[] _ReadArrayNTS_BuildFenceInfoSingle_None(NetworkReader reader)
    {
      System.UInt16 count = reader.ReadUInt16();
      if(count == 0) return new NTS_BuildFenceInfoSingle[0];
      NTS_BuildFenceInfoSingle[] BuildArray = new NTS_BuildFenceInfoSingle[count];
      for (int i = 0; i < count; i++)
      {
        BuildArray[i] = _ReadNTS_BuildFenceInfoSingle_None(reader);
      }
      return BuildArray;
    }

    public static NTS_BuildFenceInfoTotal _ReadNTS_BuildFenceInfoTotal_None(NetworkReader reader)
    {
      return new NTS_BuildFenceInfoTotal{ TimeStamp = (long) reader.ReadPackedUInt64(), IsInstantBuild = reader.ReadBoolean(), ItemID = (int) reader.ReadPackedUInt32(), OwnerID = (int) reader.ReadPackedUInt32(), Priority = (byte) reader.ReadPackedUInt32(), OffSet = reader.ReadVector3(), RotationType = (BuildComponentBase.ROATATION_TYPE) reader.ReadInt32(), NTS_BuildFenceInfoSingles = _ReadArrayNTS_BuildFenceInfoSingle_None(reader) };
    }

    /// <summary>
    /// Only the network id of the component being moved is sent.
    /// </summary>
    public static void _WriteNTS_MoveBuildComponentAction_None(NetworkWriter writer, NTS_MoveBuildComponentAction value)
    {
      writer.WritePackedUInt32((uint) value.NTIdentidyID);
    }

    public static NTS_MoveBuildComponentAction _ReadNTS_MoveBuildComponentAction_None(NetworkReader reader)
    {
      return new NTS_MoveBuildComponentAction{ NTIdentidyID = (int) reader.ReadPackedUInt32() };
    }

    /// <summary>
    /// SteamID is already a ulong, so it is packed without any sign conversion; ClientID goes
    /// through the usual int-to-uint cast.
    /// </summary>
    public static void _WriteNTS_NTClientInfo_None(NetworkWriter writer, NTS_NTClientInfo value)
    {
      writer.WritePackedUInt64((ulong) value.SteamID);
      writer.WritePackedUInt32((uint) value.ClientID);
      // Status is an NTClient.STATUS enum sent as a fixed 4-byte int.
      writer.Write((int) value.Status);
      // ClientName and Version are strings written by the writer's string overload and read back
      // with ReadString in the same positions.
      writer.Write(value.ClientName);
      writer.Write(value.IsHost);
      writer.Write(value.Version);
    }

    public static NTS_NTClientInfo _ReadNTS_NTClientInfo_None(NetworkReader reader)
    {
      return new NTS_NTClientInfo{ SteamID = reader.ReadPackedUInt64(), ClientID = (int) reader.ReadPackedUInt32(), Status = (NTClient.STATUS) reader.ReadInt32(), ClientName = reader.ReadString(), IsHost = reader.ReadBoolean(), Version = reader.ReadString() };
    }

    /// <summary>
    /// The lobby message carries only MaxPlayers, as a packed int.
    /// </summary>
    public static void _WriteNTS_LobbyInfo_None(NetworkWriter writer, NTS_LobbyInfo value)
    {
      writer.WritePackedUInt32((uint) value.MaxPlayers);
    }

    public static NTS_LobbyInfo _ReadNTS_LobbyInfo_None(NetworkReader reader)
    {
      return new NTS_LobbyInfo{ MaxPlayers = (int) reader.ReadPackedUInt32() };
    }

    /// <summary>
    /// Colour array: a UInt16 count, then each Color32 written by the writer's Color32 overload; a
    /// null array is written as 0.
    /// </summary>
    public static void _WriteArrayColor32_None(NetworkWriter writer, UnityEngine.Color32[] value)
    {
      if(value == null)
      {
        writer.Write((System.UInt16)0);
        return;
      }
      System.UInt16 num1 = (System.UInt16)value.Length;
      writer.Write(num1);
      for(System.UInt16 index = 0; index < value.Length; ++index)
      {
        writer.Write(value[index]);
      }
    }

    /// <summary>
    /// Width and Height are written separately from the pixel count. Because the count is a UInt16,
    /// a 255 by 255 image (65025 pixels) fits, but 256 by 256 (65536) does not.
    /// </summary>
    public static void _WriteNTS_Image_None(NetworkWriter writer, NTS_Image value)
    {
      writer.WritePackedUInt32((uint) value.Width);
      writer.WritePackedUInt32((uint) value.Height);
      _WriteArrayColor32_None(writer, value.Pixels);
    }

    public static UnityEngine.Color32[] _ReadArrayColor32_None(NetworkReader reader)
    {
      // The count comes first; when it is 0 an empty array is returned, so null pixels on the
      // sender arrive as a zero-length array.
      System.UInt16 arraylength_ReadArrayColor32_None = reader.ReadUInt16();
      if(arraylength_ReadArrayColor32_None == 0) return new UnityEngine.Color32[0];
      UnityEngine.Color32[] DestinationArray_ReadArrayColor32_None = new UnityEngine.Color32[arraylength_ReadArrayColor32_None];
      for (int i_ReadArrayColor32_None = 0; i_ReadArrayColor32_None < arraylength_ReadArrayColor32_None; i_ReadArrayColor32_None++)
      {
        // Each pixel is read with ReadColor32, matching the per-element Write(Color32) on the
        // sending side.
        DestinationArray_ReadArrayColor32_None[i_ReadArrayColor32_None] = reader.ReadColor32();
      }
      return DestinationArray_ReadArrayColor32_None;
    }

    public static NTS_Image _ReadNTS_Image_None(NetworkReader reader)
    {
      // Reads Width and Height, then the pixel array, in writer order.
      return new NTS_Image{ Width = (int) reader.ReadPackedUInt32(), Height = (int) reader.ReadPackedUInt32(), Pixels = _ReadArrayColor32_None(reader) };
    }

    /// <summary>
    /// This message writes no fields. Sending it at all is the whole payload, so the writer leaves
    /// the stream untouched.
    /// </summary>
    public static void _WriteNTS_NTClientConnectionMenuFinished_None(NetworkWriter writer, NTS_NTClientConnectionMenuFinished value)
    {
    }

    public static NTS_NTClientConnectionMenuFinished _ReadNTS_NTClientConnectionMenuFinished_None(NetworkReader reader)
    {
      // Reads nothing and returns the default struct, consuming zero bytes so that later reads
      // stay aligned.
      return default(NTS_NTClientConnectionMenuFinished);
    }

    /// <summary>
    /// Flight path layout: Position (Vector3), Rotation (Quaternion), FTargetPoint (Vector2), then
    /// Angle, Gravity and Speed as floats. All of these are fixed size.
    /// </summary>
    public static void _WriteNTS_FlightPath_TFlightPath(NetworkWriter writer, TFlightPath.NTS_FlightPath value)
    {
      writer.Write(value.Position);
      writer.Write(value.Rotation);
      writer.Write(value.FTargetPoint);
      writer.Write(value.Angle);
      writer.Write(value.Gravity);
      writer.Write(value.Speed);
    }

    /// <summary>
    /// This message puts the component id before TimeStamp, unlike the build messages, and appends
    /// the flight path inline at the end.
    /// </summary>
    public static void _WriteNTS_CombatSpawnArtilleryProjectile_None(NetworkWriter writer, NTS_CombatSpawnArtilleryProjectile value)
    {
      writer.WritePackedUInt32((uint) value.NTIdentityBuildComponent);
      writer.WritePackedUInt64((ulong) value.TimeStamp);
      // Seed is an int packed as uint, so a negative seed round-trips through the casts but uses
      // the widest packed form.
      writer.WritePackedUInt32((uint) value.Seed);
      writer.Write(value.Accuracy);
      _WriteNTS_FlightPath_TFlightPath(writer, value.NTS_FlightPath);
    }

    /// <summary>
    /// Reads the six flight path fields in writer order using the matching vector, quaternion and
    /// float readers.
    /// </summary>
    public static TFlightPath.NTS_FlightPath _ReadNTS_FlightPath_TFlightPath(NetworkReader reader)
    {
      return new TFlightPath.NTS_FlightPath{ Position = reader.ReadVector3(), Rotation = reader.ReadQuaternion(), FTargetPoint = reader.ReadVector2(), Angle = reader.ReadSingle(), Gravity = reader.ReadSingle(), Speed = reader.ReadSingle() };
    }

    public static NTS_CombatSpawnArtilleryProjectile _ReadNTS_CombatSpawnArtilleryProjectile_None(NetworkReader reader)
    {
      // Reads the id, then TimeStamp, then Seed and Accuracy, then the nested flight path, exactly
      // mirroring the writer.
      return new NTS_CombatSpawnArtilleryProjectile{ NTIdentityBuildComponent = (int) reader.ReadPackedUInt32(), TimeStamp = (long) reader.ReadPackedUInt64(), Seed = (int) reader.ReadPackedUInt32(), Accuracy = reader.ReadSingle(), NTS_FlightPath = _ReadNTS_FlightPath_TFlightPath(reader) };
    }

    /// <summary>
    /// Rocket spawn: TimeStamp, the firing NPC's id, then Position and Direction as Vector3 and
    /// Speed as a float.
    /// </summary>
    public static void _WriteNTS_CombatSpawnRocket_None(NetworkWriter writer, NTS_CombatSpawnRocket value)
    {
      writer.WritePackedUInt64((ulong) value.TimeStamp);
      writer.WritePackedUInt32((uint) value.NTIdentityNpc);
      writer.Write(value.Position);
      writer.Write(value.Direction);
      writer.Write(value.Speed);
    }

    public static NTS_CombatSpawnRocket _ReadNTS_CombatSpawnRocket_None(NetworkReader reader)
    {
      return new NTS_CombatSpawnRocket{ TimeStamp = (long) reader.ReadPackedUInt64(), NTIdentityNpc = (int) reader.ReadPackedUInt32(), Position = reader.ReadVector3(), Direction = reader.ReadVector3(), Speed = reader.ReadSingle() };
    }

    /// <summary>
    /// Explosion source details: OwnerID, then ItemID, both packed.
    /// </summary>
    public static void _WriteNTS_ExplosionInfo_None(NetworkWriter writer, NTS_ExplosionInfo value)
    {
      writer.WritePackedUInt32((uint) value.OwnerID);
      writer.WritePackedUInt32((uint) value.ItemID);
    }

    /// <summary>
    /// The explosion's position and effect id come before the nested explosion info, which the
    /// reader consumes last.
    /// </summary>
    public static void _WriteNTS_CombatSpawnExplosion_None(NetworkWriter writer, NTS_CombatSpawnExplosion value)
    {
      writer.WritePackedUInt64((ulong) value.TimeStamp);
      writer.Write(value.Position);
      writer.WritePackedUInt32((uint) value.ExplosionEffectID);
      _WriteNTS_ExplosionInfo_None(writer, value.NTS_ExplosionInfo);
    }

    public static NTS_ExplosionInfo _ReadNTS_ExplosionInfo_None(NetworkReader reader)
    {
      return new NTS_ExplosionInfo{ OwnerID = (int) reader.ReadPackedUInt32(), ItemID = (int) reader.ReadPackedUInt32() };
    }

    public static NTS_CombatSpawnExplosion _ReadNTS_CombatSpawnExplosion_None(NetworkReader reader)
    {
      // Reads TimeStamp, Position, ExplosionEffectID, then the nested owner and item ids, matching
      // the writer.
      return new NTS_CombatSpawnExplosion{ TimeStamp = (long) reader.ReadPackedUInt64(), Position = reader.ReadVector3(), ExplosionEffectID = (int) reader.ReadPackedUInt32(), NTS_ExplosionInfo = _ReadNTS_ExplosionInfo_None(reader) };
    }
  }
}
