/*
 * Encodes and decodes state-update messages with UnityEngine.Networking's NetworkWriter and
 * NetworkReader, one message struct at a time. A _Write method emits a struct's fields in a fixed
 * order. The matching _Read method rebuilds the struct from the same fields in the same order, so
 * any change to one side needs the same change to the other. Integer fields travel as packed
 * variable-length UInt32 values cast through uint, and byte-sized fields are narrowed back with a
 * (byte) cast on read. Arrays go out as a ushort element count followed by the elements. Composite
 * messages hand nested structs and arrays to the smaller helpers here, so one top-level call
 * writes or reads the whole nested structure.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;
namespace Unity
{
    public partial class GeneratedNetworkCode
    {
        /// <summary>
        /// Writes the NPC ID, then two pairs of a byte block and a bool array.
        /// _ReadNTS_StateUpdateNpcJobSections_None reads the same five values in this exact
        /// sequence, so adding or reordering a field here needs the same change there.
        /// </summary>
        public static void _WriteNTS_StateUpdateNpcJobSections_None(NetworkWriter writer, NTS_StateUpdateNpcJobSections value)
        {
            // The int-to-uint cast keeps the bit pattern, so an ID of -1 is sent as 4294967295 and
            // the reader's (int) cast turns it back into -1. Packed encoding makes small
            // non-negative IDs cheaper on the wire than large or negative ones.
            writer.WritePackedUInt32((uint)value.NpcID);
            // WriteBytesFull sends a length prefix and then the raw bytes, which is the layout
            // ReadBytesAndSize consumes on the receiving side.
            writer.WriteBytesFull(value.Priorities);
            _WriteArrayBoolean_None(writer, value.IsOn);
            writer.WriteBytesFull(value.PrioritiesSubDoctor);
            // The sub-doctor flags use a different writer helper than IsOn, yet the reader decodes
            // both with _ReadArrayBoolean_None. The round trip holds only while both writer
            // helpers emit the layout that reader expects.
            _WriteArrayBooleanSecondary_None(writer, value.IsOnSubDoctor);
        }
        /// <summary>
        /// C# object initializers assign in textual order, so the reads below consume the stream in
        /// the same order the writer produced it.
        /// </summary>
        public static NTS_StateUpdateNpcJobSections _ReadNTS_StateUpdateNpcJobSections_None(NetworkReader reader)
        {
            return new NTS_StateUpdateNpcJobSections
            {
                NpcID = (int)reader.ReadPackedUInt32(),
                Priorities = reader.ReadBytesAndSize(),
                IsOn = _ReadArrayBoolean_None(reader),
                PrioritiesSubDoctor = reader.ReadBytesAndSize(),
                IsOnSubDoctor = _ReadArrayBoolean_None(reader),
            };
        }
        /// <summary>
        /// Value is sent through the packed UInt32 path, but the reader keeps only the low 8 bits.
        /// Values 0 through 255 round trip unchanged, while 300 would arrive as 44.
        /// </summary>
        public static void _WriteNTS_StateUpdateNpcJobSectionType_None(NetworkWriter writer, NTS_StateUpdateNpcJobSectionType value)
        {
            writer.WritePackedUInt32((uint)value.Value);
        }
        public static NTS_StateUpdateNpcJobSectionType _ReadNTS_StateUpdateNpcJobSectionType_None(NetworkReader reader)
        {
            return new NTS_StateUpdateNpcJobSectionType
            {
                Value = (byte)reader.ReadPackedUInt32(),
            };
        }
        /// <summary>
        /// The schedule travels as the NPC ID plus one length-prefixed byte block, with no
        /// per-entry encoding of its own.
        /// </summary>
        public static void _WriteNTS_StateUpdateNpcSchedule_None(NetworkWriter writer, NTS_StateUpdateNpcSchedule value)
        {
            writer.WritePackedUInt32((uint)value.NpcID);
            writer.WriteBytesFull(value.HourTypes);
        }
        public static NTS_StateUpdateNpcSchedule _ReadNTS_StateUpdateNpcSchedule_None(NetworkReader reader)
        {
            return new NTS_StateUpdateNpcSchedule
            {
                NpcID = (int)reader.ReadPackedUInt32(),
                HourTypes = reader.ReadBytesAndSize(),
            };
        }
        /// <summary>
        /// The NPC ID and hair set ID are packed, the color follows, and the nested clothes-set
        /// info comes last.
        /// </summary>
        public static void _WriteNTS_StateUpdateNpcClothesSet_None(NetworkWriter writer, NTS_StateUpdateNpcClothesSet value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDNpc);
            writer.WritePackedUInt32((uint)value.HairSetID);
            // Color32 holds byte channels and is read back with ReadColor32, so the color arrives
            // exactly as sent, with no float rounding.
            writer.Write(value.HairSetColor);
            // The nested clothes-set info is written inline after the hair fields by its own
            // helper. The reader calls the matching _Read helper at the same point in the stream.
            GeneratedNetworkCode._WriteNTS_NpcClothesSetInfo_None(writer, value.NTS_NpcClothesSetInfo);
        }
        public static NTS_StateUpdateNpcClothesSet _ReadNTS_StateUpdateNpcClothesSet_None(NetworkReader reader)
        {
            return new NTS_StateUpdateNpcClothesSet
            {
                NTIdentityIDNpc = (int)reader.ReadPackedUInt32(),
                HairSetID = (int)reader.ReadPackedUInt32(),
                HairSetColor = reader.ReadColor32(),
                NTS_NpcClothesSetInfo = GeneratedNetworkCode._ReadNTS_NpcClothesSetInfo_None(reader),
            };
        }
        /// <summary>
        /// Writes the NPC ID, then three floats, seven bools, one packed value and a final bool, in
        /// that order. The reader below mirrors this field for field.
        /// </summary>
        public static void _WriteNTS_StateUpdateNpcStatusSettings_None(NetworkWriter writer, NTS_StateUpdateNpcStatusSettings value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDNpc);
            // The three health thresholds are written with the fixed-width float writer, not
            // packed, and are read back with ReadSingle.
            writer.Write(value.StayInBedUntilInjuryHealthOver);
            writer.Write(value.StayInBedUntilDiseaseHealthOver);
            writer.Write(value.StayInBedUntilPoisoningHealthOver);
            writer.Write(value.IsMedicateRadiation);
            writer.Write(value.MedicinLevelAllowed0);
            writer.Write(value.MedicinLevelAllowed1);
            writer.Write(value.MedicinLevelAllowed2);
            writer.Write(value.MealLevelAllowed0);
            writer.Write(value.MealLevelAllowed1);
            writer.Write(value.MealLevelAllowed2);
            // FoodFocus is narrowed with a (byte) cast on read, so only values 0 through 255
            // survive the round trip.
            writer.WritePackedUInt32((uint)value.FoodFocus);
            writer.Write(value.FoodFocusCannibal);
        }
        public static NTS_StateUpdateNpcStatusSettings _ReadNTS_StateUpdateNpcStatusSettings_None(NetworkReader reader)
        {
            // ReadSingle and ReadBoolean are fixed-width reads with no field tags. One misplaced
            // field shifts every later read in the message and leaves the rest of the struct
            // garbled.
            return new NTS_StateUpdateNpcStatusSettings
            {
                NTIdentityIDNpc = (int)reader.ReadPackedUInt32(),
                StayInBedUntilInjuryHealthOver = reader.ReadSingle(),
                StayInBedUntilDiseaseHealthOver = reader.ReadSingle(),
                StayInBedUntilPoisoningHealthOver = reader.ReadSingle(),
                IsMedicateRadiation = reader.ReadBoolean(),
                MedicinLevelAllowed0 = reader.ReadBoolean(),
                MedicinLevelAllowed1 = reader.ReadBoolean(),
                MedicinLevelAllowed2 = reader.ReadBoolean(),
                MealLevelAllowed0 = reader.ReadBoolean(),
                MealLevelAllowed1 = reader.ReadBoolean(),
                MealLevelAllowed2 = reader.ReadBoolean(),
                FoodFocus = (byte)reader.ReadPackedUInt32(),
                FoodFocusCannibal = reader.ReadBoolean(),
            };
        }
        /// <summary>
        /// Two packed ints: the component ID and its value. Negative values round trip through the
        /// uint and int casts the same way the IDs do.
        /// </summary>
        public static void _WriteNTS_StateUpdateBuildComponentDeepDrilling_None(NetworkWriter writer, NTS_StateUpdateBuildComponentDeepDrilling value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((uint)value.Value);
        }
        public static NTS_StateUpdateBuildComponentDeepDrilling _ReadNTS_StateUpdateBuildComponentDeepDrilling_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBuildComponentDeepDrilling
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                Value = (int)reader.ReadPackedUInt32(),
            };
        }
        /// <summary>
        /// SpeedIndex is packed like the ID, so small indexes cost little space.
        /// </summary>
        public static void _WriteNTS_StateUpdateBuildComponentResourceScanner_None(NetworkWriter writer, NTS_StateUpdateBuildComponentResourceScanner value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((uint)value.SpeedIndex);
        }
        public static NTS_StateUpdateBuildComponentResourceScanner _ReadNTS_StateUpdateBuildComponentResourceScanner_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBuildComponentResourceScanner
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                SpeedIndex = (int)reader.ReadPackedUInt32(),
            };
        }
        /// <summary>
        /// Writes a ushort element count and then each int packed. A null array is sent as count 0,
        /// so null and empty arrays look the same on the wire.
        /// </summary>
        public static void _WriteArrayInt32_PowerSwitchTimeSchedule(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            // The count is a ushort, so arrays must stay at or below 65535 elements for the prefix
            // to describe what follows.
            ushort val = (ushort)value.Length;
            writer.Write(val);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                // Each element goes through the same uint cast as single int fields, so negative
                // entries survive the round trip.
                writer.WritePackedUInt32((uint)value[i]);
            }
        }
        /// <summary>
        /// TimeSchedule sits between the component ID and State.
        /// </summary>
        public static void _WriteNTS_StateUpdateBuildComponentPowerSwitch_None(NetworkWriter writer, NTS_StateUpdateBuildComponentPowerSwitch value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            // The reader decodes this array with _ReadArrayInt32_None, which has to consume the
            // ushort count and packed ints written here.
            GeneratedNetworkCode._WriteArrayInt32_PowerSwitchTimeSchedule(writer, value.TimeSchedule);
            writer.WritePackedUInt32((uint)value.State);
        }
        public static NTS_StateUpdateBuildComponentPowerSwitch _ReadNTS_StateUpdateBuildComponentPowerSwitch_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBuildComponentPowerSwitch
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                TimeSchedule = _ReadArrayInt32_None(reader),
                State = (int)reader.ReadPackedUInt32(),
            };
        }
        /// <summary>
        /// Writes the component ID followed by four targeting flags. The reader takes them back in
        /// the same order, since booleans carry no field names on the wire.
        /// </summary>
        public static void _WriteNTS_StateUpdateBuildComponentTurret_None(NetworkWriter writer, NTS_StateUpdateBuildComponentTurret value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.Write(value.IsSearchNpcsMain);
            writer.Write(value.IsSearchNpcsHostile);
            writer.Write(value.IsSearchAnimalMain);
            writer.Write(value.IsSearchAnimalsHostile);
        }
        public static NTS_StateUpdateBuildComponentTurret _ReadNTS_StateUpdateBuildComponentTurret_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBuildComponentTurret
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                IsSearchNpcsMain = reader.ReadBoolean(),
                IsSearchNpcsHostile = reader.ReadBoolean(),
                IsSearchAnimalMain = reader.ReadBoolean(),
                IsSearchAnimalsHostile = reader.ReadBoolean(),
            };
        }
        /// <summary>
        /// Type is sent packed and narrowed to a byte on read, so only 0 through 255 round trip.
        /// </summary>
        public static void _WriteNTS_StateUpdateBuildComponentBed_None(NetworkWriter writer, NTS_StateUpdateBuildComponentBed value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((uint)value.Type);
        }
        public static NTS_StateUpdateBuildComponentBed _ReadNTS_StateUpdateBuildComponentBed_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBuildComponentBed
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                Type = (byte)reader.ReadPackedUInt32(),
            };
        }
        /// <summary>
        /// Same layout as _WriteArrayInt32_PowerSwitchTimeSchedule: a ushort count, then packed
        /// ints, with null sent as count 0.
        /// </summary>
        public static void _WriteArrayInt32_FuelMaxFillCount(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort val = (ushort)value.Length;
            writer.Write(val);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.WritePackedUInt32((uint)value[i]);
            }
        }
        /// <summary>
        /// Same count-then-packed-ints layout as the max-fill writer. Both fuel arrays come back
        /// through _ReadArrayInt32_None.
        /// </summary>
        public static void _WriteArrayInt32_FuelRefuelLimitCount(NetworkWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort val = (ushort)value.Length;
            writer.Write(val);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.WritePackedUInt32((uint)value[i]);
            }
        }
        /// <summary>
        /// Writes the component ID, then the max-fill array, then the refuel-limit array.
        /// </summary>
        public static void _WriteNTS_StateUpdateBuildFuelModule_None(NetworkWriter writer, NTS_StateUpdateBuildFuelModule value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            // These two arrays share one layout. Swapping these calls without swapping the reads
            // in _ReadNTS_StateUpdateBuildFuelModule_None would silently exchange their contents
            // instead of failing.
            GeneratedNetworkCode._WriteArrayInt32_FuelMaxFillCount(writer, value.CurrentMaxFillCount);
            GeneratedNetworkCode._WriteArrayInt32_FuelRefuelLimitCount(writer, value.CurrentRefuelLimitCount);
        }
        public static NTS_StateUpdateBuildFuelModule _ReadNTS_StateUpdateBuildFuelModule_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBuildFuelModule
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                CurrentMaxFillCount = _ReadArrayInt32_None(reader),
                CurrentRefuelLimitCount = _ReadArrayInt32_None(reader),
            };
        }
        /// <summary>
        /// Writes a ushort count, then each float at fixed width rather than packed. Null is sent
        /// as count 0 and arrives as an empty array from _ReadArraySingle_None.
        /// </summary>
        public static void _WriteArraySingle_None(NetworkWriter writer, float[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort val = (ushort)value.Length;
            writer.Write(val);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.Write(value[i]);
            }
        }
        /// <summary>
        /// Writes a ushort count, then one bool per element. Null is sent as count 0.
        /// </summary>
        public static void _WriteArrayBoolean_FuelRodEnabled(NetworkWriter writer, bool[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort val = (ushort)value.Length;
            writer.Write(val);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.Write(value[i]);
            }
        }
        /// <summary>
        /// Here CurrentRefuelLimitCount is a float array, unlike the int array of the same name in
        /// the fuel module. It is therefore written and read with the float array helpers.
        /// </summary>
        public static void _WriteNTS_StateUpdateBuildFuelRodModule_None(NetworkWriter writer, NTS_StateUpdateBuildFuelRodModule value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            GeneratedNetworkCode._WriteArraySingle_None(writer, value.CurrentRefuelLimitCount);
            GeneratedNetworkCode._WriteArrayBoolean_FuelRodEnabled(writer, value.IsEnabled);
        }
        /// <summary>
        /// Reads the ushort count written by the float array writers, then that many floats. For
        /// example, count 2 followed by 1.5f and 2f yields {1.5f, 2f}. A count of 0 returns a new
        /// empty array, so a null sent by a writer arrives as empty, never null.
        /// </summary>
        public static float[] _ReadArraySingle_None(NetworkReader reader)
        {
            // ReadUInt16 widens into an int, so num lies between 0 and 65535 and the int loop
            // index cannot overflow.
            int num = reader.ReadUInt16();
            if (num == 0)
            {
                return new float[0];
            }
            float[] array = new float[num];
            for (int i = 0; i < num; i += 1)
            {
                array[i] = reader.ReadSingle();
            }
            return array;
        }
        /// <summary>
        /// The float array is read before the bool array, matching the writer above.
        /// </summary>
        public static NTS_StateUpdateBuildFuelRodModule _ReadNTS_StateUpdateBuildFuelRodModule_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBuildFuelRodModule
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                CurrentRefuelLimitCount = _ReadArraySingle_None(reader),
                IsEnabled = _ReadArrayBoolean_None(reader),
            };
        }
        /// <summary>
        /// Writes the component ID and a single flag; the reader restores both in the same order.
        /// </summary>
        public static void _WriteNTS_StateUpdateBuildForbidModule_None(NetworkWriter writer, NTS_StateUpdateBuildForbidModule value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.Write(value.IsForbid);
        }
        public static NTS_StateUpdateBuildForbidModule _ReadNTS_StateUpdateBuildForbidModule_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBuildForbidModule
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                IsForbid = reader.ReadBoolean(),
            };
        }
        /// <summary>
        /// Same count-then-bools layout as the other bool array writers. Null is sent as count 0.
        /// </summary>
        public static void _WriteArrayBoolean_PowerModuleIsOn(NetworkWriter writer, bool[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort val = (ushort)value.Length;
            writer.Write(val);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.Write(value[i]);
            }
        }
        /// <summary>
        /// Writes the component ID and then its on/off array, which the reader takes back with
        /// _ReadArrayBoolean_None.
        /// </summary>
        public static void _WriteNTS_StateUpdateBuildPowerModule_None(NetworkWriter writer, NTS_StateUpdateBuildPowerModule value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            GeneratedNetworkCode._WriteArrayBoolean_PowerModuleIsOn(writer, value.IsOn);
        }
        public static NTS_StateUpdateBuildPowerModule _ReadNTS_StateUpdateBuildPowerModule_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBuildPowerModule
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                IsOn = _ReadArrayBoolean_None(reader),
            };
        }
        /// <summary>
        /// Writes the component ID followed by the TPNL value.
        /// </summary>
        public static void _WriteNTS_StateUpdateBuildDoorTPNL_None(NetworkWriter writer, NTS_StateUpdateBuildDoorTPNL value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            // TPNL is passed without a cast, so it is already unsigned, and the reader assigns
            // ReadPackedUInt32's result to it directly.
            writer.WritePackedUInt32(value.TPNL);
        }
        public static NTS_StateUpdateBuildDoorTPNL _ReadNTS_StateUpdateBuildDoorTPNL_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBuildDoorTPNL
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                TPNL = reader.ReadPackedUInt32(),
            };
        }
        /// <summary>
        /// Writes the component ID and one connection flag, read back in the same order.
        /// </summary>
        public static void _WriteNTS_StateUpdateBuildComponentLightningProtector_None(NetworkWriter writer, NTS_StateUpdateBuildComponentLightningProtector value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.Write(value.IsConnectedWithPowerSystem);
        }
        public static NTS_StateUpdateBuildComponentLightningProtector _ReadNTS_StateUpdateBuildComponentLightningProtector_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBuildComponentLightningProtector
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                IsConnectedWithPowerSystem = reader.ReadBoolean(),
            };
        }
        /// <summary>
        /// Writes the NPC ID and then two attack flags. The reader must take them in the same
        /// order, because both are plain bools.
        /// </summary>
        public static void _WriteNTS_StateUpdateNpcCS_None(NetworkWriter writer, NTS_StateUpdateNpcCS value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDNpc);
            writer.Write(value.IsAttackingAnimals);
            writer.Write(value.IsAttackingOwnBCs);
        }
        public static NTS_StateUpdateNpcCS _ReadNTS_StateUpdateNpcCS_None(NetworkReader reader)
        {
            return new NTS_StateUpdateNpcCS
            {
                NTIdentityIDNpc = (int)reader.ReadPackedUInt32(),
                IsAttackingAnimals = reader.ReadBoolean(),
                IsAttackingOwnBCs = reader.ReadBoolean(),
            };
        }
        /// <summary>
        /// Priority is packed through uint, so a negative priority such as -1 is written as
        /// 4294967295 and restored to -1 by the reader's cast.
        /// </summary>
        public static void _WriteNTS_StateUpdateBCMPriority_None(NetworkWriter writer, NTS_StateUpdateBCMPriority value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((uint)value.Priority);
        }
        public static NTS_StateUpdateBCMPriority _ReadNTS_StateUpdateBCMPriority_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBCMPriority
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                Priority = (int)reader.ReadPackedUInt32(),
            };
        }
        /// <summary>
        /// SprinkleTime is a packed int, so short times take the least space.
        /// </summary>
        public static void _WriteNTS_StateUpdateBuildComponentSprinkler_None(NetworkWriter writer, NTS_StateUpdateBuildComponentSprinkler value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((uint)value.SprinkleTime);
        }
        public static NTS_StateUpdateBuildComponentSprinkler _ReadNTS_StateUpdateBuildComponentSprinkler_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBuildComponentSprinkler
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                SprinkleTime = (int)reader.ReadPackedUInt32(),
            };
        }
        /// <summary>
        /// Writes two packed ints followed by two flags. The reader below expects the ints before
        /// the bools.
        /// </summary>
        public static void _WriteNTS_StateUpdateBuildComponentReactorComponent_None(NetworkWriter writer, NTS_StateUpdateBuildComponentReactorComponent value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.WritePackedUInt32((uint)value.GenerationIndex);
            writer.Write(value.IsCoolingOn);
            writer.Write(value.IsAlarmOn);
        }
        public static NTS_StateUpdateBuildComponentReactorComponent _ReadNTS_StateUpdateBuildComponentReactorComponent_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBuildComponentReactorComponent
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                GenerationIndex = (int)reader.ReadPackedUInt32(),
                IsCoolingOn = reader.ReadBoolean(),
                IsAlarmOn = reader.ReadBoolean(),
            };
        }
        /// <summary>
        /// Writes the disposal flags as a ushort count followed by one bool each. The reader
        /// decodes them with _ReadArrayBoolean_None.
        /// </summary>
        public static void _WriteArrayBoolean_DisposalIsValids(NetworkWriter writer, bool[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort val = (ushort)value.Length;
            writer.Write(val);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.Write(value[i]);
            }
        }
        /// <summary>
        /// Writes the disposal thresholds as a ushort count followed by fixed-width floats. The
        /// reader decodes them with _ReadArraySingle_None.
        /// </summary>
        public static void _WriteArraySingle_DisposalUnderValues(NetworkWriter writer, float[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort val = (ushort)value.Length;
            writer.Write(val);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                writer.Write(value[i]);
            }
        }
        /// <summary>
        /// The flag array is written before the float array. The two arrays carry separate counts,
        /// so nothing in this encoding forces their lengths to match.
        /// </summary>
        public static void _WriteNTS_StateUpdateBuildComponentDisposal_None(NetworkWriter writer, NTS_StateUpdateBuildComponentDisposal value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            GeneratedNetworkCode._WriteArrayBoolean_DisposalIsValids(writer, value.IsValids);
            GeneratedNetworkCode._WriteArraySingle_DisposalUnderValues(writer, value.UnderValues);
        }
        public static NTS_StateUpdateBuildComponentDisposal _ReadNTS_StateUpdateBuildComponentDisposal_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBuildComponentDisposal
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                IsValids = _ReadArrayBoolean_None(reader),
                UnderValues = _ReadArraySingle_None(reader),
            };
        }
        /// <summary>
        /// Writes the component ID and then the picture key as a string.
        /// </summary>
        public static void _WriteNTS_StateUpdateBuildComponentOnWall_None(NetworkWriter writer, NTS_StateUpdateBuildComponentOnWall value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            // The string goes through NetworkWriter's string writer and comes back through
            // ReadString at the same position.
            writer.Write(value.KeyPicture);
        }
        public static NTS_StateUpdateBuildComponentOnWall _ReadNTS_StateUpdateBuildComponentOnWall_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBuildComponentOnWall
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                KeyPicture = reader.ReadString(),
            };
        }
        /// <summary>
        /// Writes the component ID and two trade flags, trade first and offers second, matching the
        /// reader's order.
        /// </summary>
        public static void _WriteNTS_StateUpdateBuildComponentInteraction_None(NetworkWriter writer, NTS_StateUpdateBuildComponentInteraction value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.Write(value.IsAlliedAllowedTrade);
            writer.Write(value.IsAlliedAllowedOffers);
        }
        public static NTS_StateUpdateBuildComponentInteraction _ReadNTS_StateUpdateBuildComponentInteraction_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBuildComponentInteraction
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                IsAlliedAllowedTrade = reader.ReadBoolean(),
                IsAlliedAllowedOffers = reader.ReadBoolean(),
            };
        }
        /// <summary>
        /// The auto-reload flag precedes MaxAmmoCount, and the reader keeps that order.
        /// </summary>
        public static void _WriteNTS_StateUpdateBuildComponentArtillery_None(NetworkWriter writer, NTS_StateUpdateBuildComponentArtillery value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.Write(value.IsAutoReload);
            writer.WritePackedUInt32((uint)value.MaxAmmoCount);
        }
        public static NTS_StateUpdateBuildComponentArtillery _ReadNTS_StateUpdateBuildComponentArtillery_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBuildComponentArtillery
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                IsAutoReload = reader.ReadBoolean(),
                MaxAmmoCount = (int)reader.ReadPackedUInt32(),
            };
        }
        /// <summary>
        /// Writes the component ID and one auto-switch flag.
        /// </summary>
        public static void _WriteNTS_StateUpdateBuildComponentCraft_None(NetworkWriter writer, NTS_StateUpdateBuildComponentCraft value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.Write(value.IsAutoSwitch);
        }
        public static NTS_StateUpdateBuildComponentCraft _ReadNTS_StateUpdateBuildComponentCraft_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBuildComponentCraft
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                IsAutoSwitch = reader.ReadBoolean(),
            };
        }
        /// <summary>
        /// Writes the component ID and the paused flag, in the order the reader expects.
        /// </summary>
        public static void _WriteNTS_StateUpdateBuildComponentSpaceProgram_None(NetworkWriter writer, NTS_StateUpdateBuildComponentSpaceProgram value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDBuildComponent);
            writer.Write(value.IsPaused);
        }
        public static NTS_StateUpdateBuildComponentSpaceProgram _ReadNTS_StateUpdateBuildComponentSpaceProgram_None(NetworkReader reader)
        {
            return new NTS_StateUpdateBuildComponentSpaceProgram
            {
                NTIdentityIDBuildComponent = (int)reader.ReadPackedUInt32(),
                IsPaused = reader.ReadBoolean(),
            };
        }
        /// <summary>
        /// Type is narrowed with a (byte) cast on read, so only 0 through 255 arrive unchanged.
        /// </summary>
        public static void _WriteNTS_StateUpdateItemContainerTransportType_None(NetworkWriter writer, NTS_StateUpdateItemContainerTransportType value)
        {
            writer.WritePackedUInt32((uint)value.NTIdentityIDItemContainer);
            writer.WritePackedUInt32((uint)value.Type);
        }
        public static NTS_StateUpdateItemContainerTransportType _ReadNTS_StateUpdateItemContainerTransportType_None(NetworkReader reader)
        {
            return new NTS_StateUpdateItemContainerTransportType
            {
                NTIdentityIDItemContainer = (int)reader.ReadPackedUInt32(),
                Type = (byte)reader.ReadPackedUInt32(),
            };
        }
        /// <summary>
        /// Writes one entry as a packed diplomacy type, a fixed-width float range and a bool. An
        /// entry carries no count or length of its own, so it is only decodable in the position
        /// where the array writer below places it.
        /// </summary>
        public static void _WriteNTS_StateUpdateAIMedicalManagerDIInfo_None(NetworkWriter writer, NTS_StateUpdateAIMedicalManagerDIInfo value)
        {
            writer.WritePackedUInt32((uint)value.DiplomacyType);
            writer.Write(value.Range);
            writer.Write(value.IsAllowed);
        }
        /// <summary>
        /// Writes a ushort count, then each entry through the single-entry writer. Null is sent as
        /// count 0.
        /// </summary>
        public static void _WriteArrayNTS_StateUpdateAIMedicalManagerDIInfo_None(NetworkWriter writer, NTS_StateUpdateAIMedicalManagerDIInfo[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort val = (ushort)value.Length;
            writer.Write(val);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                GeneratedNetworkCode._WriteNTS_StateUpdateAIMedicalManagerDIInfo_None(writer, value[i]);
            }
        }
        /// <summary>
        /// Writes one doctor entry: the packed NPC ID, then the enabled flag.
        /// </summary>
        public static void _WriteNTS_StateUpdateAIMedicalDoctorInfo_None(NetworkWriter writer, NTS_StateUpdateAIMedicalDoctorInfo value)
        {
            writer.WritePackedUInt32((uint)value.NTIDNpc);
            writer.Write(value.IsEnabled);
        }
        /// <summary>
        /// Writes a ushort count, then each doctor entry in array order. Null is sent as count 0.
        /// </summary>
        public static void _WriteArrayNTS_StateUpdateAIMedicalDoctorInfo_None(NetworkWriter writer, NTS_StateUpdateAIMedicalDoctorInfo[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort val = (ushort)value.Length;
            writer.Write(val);
            for (ushort i = 0; i < value.Length; i += 1)
            {
                GeneratedNetworkCode._WriteNTS_StateUpdateAIMedicalDoctorInfo_None(writer, value[i]);
            }
        }
        /// <summary>
        /// Writes the flag, then the manager-info array, then the doctor-info array. For example,
        /// true with one info entry and no doctors writes a bool, count 1, that entry's three
        /// fields and then count 0.
        /// </summary>
        public static void _WriteNTS_StateUpdateAIMedicalManagerDI_None(NetworkWriter writer, NTS_StateUpdateAIMedicalManagerDI value)
        {
            writer.Write(value.IsAllowedMedicateAllied);
            GeneratedNetworkCode._WriteArrayNTS_StateUpdateAIMedicalManagerDIInfo_None(writer, value.NTS_StateUpdateAIMedicalManagerDIInfos);
            GeneratedNetworkCode._WriteArrayNTS_StateUpdateAIMedicalDoctorInfo_None(writer, value.NTS_StateUpdateAIMedicalDoctorInfos);
        }
        /// <summary>
        /// Reads one entry in the writer's order: packed type narrowed to a byte, then a float,
        /// then a bool.
        /// </summary>
        public static NTS_StateUpdateAIMedicalManagerDIInfo _ReadNTS_StateUpdateAIMedicalManagerDIInfo_None(NetworkReader reader)
        {
            return new NTS_StateUpdateAIMedicalManagerDIInfo
            {
                DiplomacyType = (byte)reader.ReadPackedUInt32(),
                Range = reader.ReadSingle(),
                IsAllowed = reader.ReadBoolean(),
            };
        }
        /// <summary>
        /// Reads the ushort count and then that many entries. A count of 0 returns a new empty
        /// array, so a null array sent by the writer arrives as empty.
        /// </summary>
        public static NTS_StateUpdateAIMedicalManagerDIInfo[] _ReadArrayNTS_StateUpdateAIMedicalManagerDIInfo_None(NetworkReader reader)
        {
            int num = reader.ReadUInt16();
            if (num == 0)
            {
                return new NTS_StateUpdateAIMedicalManagerDIInfo[0];
            }
            NTS_StateUpdateAIMedicalManagerDIInfo[] array = new NTS_StateUpdateAIMedicalManagerDIInfo[num];
            for (int i = 0; i < num; i += 1)
            {
                array[i] = GeneratedNetworkCode._ReadNTS_StateUpdateAIMedicalManagerDIInfo_None(reader);
            }
            return array;
        }
        /// <summary>
        /// Reads one doctor entry: the packed NPC ID cast back to int, then the flag.
        /// </summary>
        public static NTS_StateUpdateAIMedicalDoctorInfo _ReadNTS_StateUpdateAIMedicalDoctorInfo_None(NetworkReader reader)
        {
            return new NTS_StateUpdateAIMedicalDoctorInfo
            {
                NTIDNpc = (int)reader.ReadPackedUInt32(),
                IsEnabled = reader.ReadBoolean(),
            };
        }
        /// <summary>
        /// Reads the doctor array the same way as the manager-info array. A count of 0 yields an
        /// empty array rather than null.
        /// </summary>
        public static NTS_StateUpdateAIMedicalDoctorInfo[] _ReadArrayNTS_StateUpdateAIMedicalDoctorInfo_None(NetworkReader reader)
        {
            int num = reader.ReadUInt16();
            if (num == 0)
            {
                return new NTS_StateUpdateAIMedicalDoctorInfo[0];
            }
            NTS_StateUpdateAIMedicalDoctorInfo[] array = new NTS_StateUpdateAIMedicalDoctorInfo[num];
            for (int i = 0; i < num; i += 1)
            {
                array[i] = GeneratedNetworkCode._ReadNTS_StateUpdateAIMedicalDoctorInfo_None(reader);
            }
            return array;
        }
        /// <summary>
        /// Reads the flag and then the two arrays in the same order
        /// _WriteNTS_StateUpdateAIMedicalManagerDI_None wrote them.
        /// </summary>
        public static NTS_StateUpdateAIMedicalManagerDI _ReadNTS_StateUpdateAIMedicalManagerDI_None(NetworkReader reader)
        {
            return new NTS_StateUpdateAIMedicalManagerDI
            {
                IsAllowedMedicateAllied = reader.ReadBoolean(),
                NTS_StateUpdateAIMedicalManagerDIInfos = GeneratedNetworkCode._ReadArrayNTS_StateUpdateAIMedicalManagerDIInfo_None(reader),
                NTS_StateUpdateAIMedicalDoctorInfos = GeneratedNetworkCode._ReadArrayNTS_StateUpdateAIMedicalDoctorInfo_None(reader),
            };
        }
        /// <summary>
        /// Writes position and rotation at fixed width, then five packed values. Three of those
        /// packed values are narrowed to bytes on read, and the two layers are restored as ints.
        /// </summary>
        public static void _WriteNTS_PlayerSettingsUpdate_None(NetworkWriter writer, NTS_PlayerSettingsUpdate value)
        {
            // Vector3 and Quaternion use NetworkWriter's fixed-width writers, matched by
            // ReadVector3 and ReadQuaternion.
            writer.Write(value.Position);
            writer.Write(value.Rotation);
            writer.WritePackedUInt32((uint)value.ExplorerMode);
            writer.WritePackedUInt32((uint)value.BuildTransparentMode);
            // The two transparent layers are ints sent through uint, so negative layer values
            // round trip like the IDs do.
            writer.WritePackedUInt32((uint)value.BuildTransparentLayer);
            writer.WritePackedUInt32((uint)value.CaveTransparentLayer);
            writer.WritePackedUInt32((uint)value.TransparentMode);
        }
        public static NTS_PlayerSettingsUpdate _ReadNTS_PlayerSettingsUpdate_None(NetworkReader reader)
        {
            return new NTS_PlayerSettingsUpdate
            {
                Position = reader.ReadVector3(),
                Rotation = reader.ReadQuaternion(),
                ExplorerMode = (byte)reader.ReadPackedUInt32(),
                BuildTransparentMode = (byte)reader.ReadPackedUInt32(),
                BuildTransparentLayer = (int)reader.ReadPackedUInt32(),
                CaveTransparentLayer = (int)reader.ReadPackedUInt32(),
                TransparentMode = (byte)reader.ReadPackedUInt32(),
            };
        }
        /// <summary>
        /// Writes the timestamp, the object ID, the current health and the damage-dealer ID, in
        /// that order.
        /// </summary>
        public static void _WriteNTS_DamageStatusControllerServer_None(NetworkWriter writer, NTS_DamageStatusControllerServer value)
        {
            // TimeStamp is cast to ulong before packing, which keeps its bit pattern just as the
            // 32-bit casts do for ints.
            writer.WritePackedUInt64((ulong)value.TimeStamp);
            writer.WritePackedUInt32((uint)value.NTIdentityIDObject);
            writer.Write(value.CurrentHealth);
            writer.WritePackedUInt32((uint)value.NTIdentityIDDamageDealer);
        }
    }
}
