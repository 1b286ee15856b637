/*
 * Turns a list of go-to-terrain-block job inits into a sendable struct with one part per entry.
 * Each part keeps only the NPC init, command type and job type. The group start indices travel
 * alongside as a byte array.
 */
using System.Collections.Generic;

public struct NTS_CreatureJobGoToTerrainBlockAnimalTotalInit {
    public NTS_CreatureJobGoToTerrainBlockAnimalPartInit[] NTS_CreatureJobGoToTerrainBlockAnimalPartInit;
    public byte[] NewGroupIndices;

    public static NTS_CreatureJobGoToTerrainBlockAnimalTotalInit Convert(List<NTS_CreatureJobGoToTerrainBlockInit> list, List<byte> startIndices) {
        NTS_CreatureJobGoToTerrainBlockAnimalTotalInit temp = new NTS_CreatureJobGoToTerrainBlockAnimalTotalInit();
        temp.NTS_CreatureJobGoToTerrainBlockAnimalPartInit = new NTS_CreatureJobGoToTerrainBlockAnimalPartInit[list.Count];
        // ToArray copies the list, so later changes to startIndices do not reach the result; the
        // indices are not checked against the part count here.
        temp.NewGroupIndices = startIndices.ToArray();

        for (int i = 0; i < list.Count; i++) {
            temp.NTS_CreatureJobGoToTerrainBlockAnimalPartInit[i] = new NTS_CreatureJobGoToTerrainBlockAnimalPartInit() {
                NTS_NpcJobNpcInit = list[i].NTS_NpcJobNpcInit,
                CommandType = list[i].CommandType,
                JobType = list[i].JobType,
            };
        }
        return temp;
    }
}
