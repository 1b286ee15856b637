/*
 * Packs two lists of creature job messages into one struct of arrays. Go-to-terrain-block inits
 * are cut down to break-up entries that keep only the NPC init and command type. Path-reset
 * entries are copied unchanged and in order.
 */
using System.Collections.Generic;

public struct NTS_CreatureJobBreakUpAndPathInit
{
    public NTS_CreatureJobBreakUpInit[] NTS_CreatureJobBreakUpInits;
    public NTS_CreatureJobNpcInit[] NTS_CreatureJobPathReset;

    public static NTS_CreatureJobBreakUpAndPathInit Convert(List<NTS_CreatureJobGoToTerrainBlockInit> list, List<NTS_CreatureJobNpcInit> listPaths)
    {
        NTS_CreatureJobBreakUpAndPathInit result = new NTS_CreatureJobBreakUpAndPathInit();
        result.NTS_CreatureJobBreakUpInits = new NTS_CreatureJobBreakUpInit[list.Count];
        result.NTS_CreatureJobPathReset = new NTS_CreatureJobNpcInit[listPaths.Count];
        // Each array's length equals its list's count, so an empty list gives an empty array, not
        // null.
        for (int i = 0; i < list.Count; i++)
        {
            result.NTS_CreatureJobBreakUpInits[i] = new NTS_CreatureJobBreakUpInit()
            {
                NTS_NpcJobNpcInit = list[i].NTS_NpcJobNpcInit,
                Type = list[i].CommandType
            };
        }
        for (int i = 0; i < listPaths.Count; i++)
        {
            result.NTS_CreatureJobPathReset[i] = listPaths[i];
        }
        return result;
    }
}
