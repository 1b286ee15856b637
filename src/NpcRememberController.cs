/*
 * Keeps what one NPC remembers about others, as a dictionary of NpcRemberInfo entries keyed by
 * each other NPC's NTIdentity.ID. TryAddEntry creates entries on demand, and TryGetEntry looks
 * them up without creating any. Save and Load copy every entry's ID and flags to and from a
 * SaveNpcRememberController.
 */
using System.Collections.Generic;
using UnityEngine;

public class NpcRememberController
{
    public Dictionary<int, NpcRemberInfo> NpcRememberInfos = new Dictionary<int, NpcRemberInfo>();

    public class NpcRemberInfo
    {
        public int ID;

        public bool IsRememberName = false;
        public bool IsRememberColony = false;
        /// <summary>
        /// New entries start with IsRemember true and the name and colony flags false.
        /// </summary>
        public bool IsRemember = true;
    }

    public void Load(SaveNpcRememberController save)
    {
        foreach (SaveNpcRememberController.SaveNpcRememberInfo item in save.SaveNpcRememberInfos)
        {
            NpcRemberInfo info = new NpcRemberInfo()
            {
                ID = item.ID,

                IsRemember = item.IsRemember,
                IsRememberName = item.IsRememberName,
                IsRememberColony = item.IsRememberColony
            };

            // Add throws if the save holds a duplicate ID or the ID is already in the dictionary,
            // so Load expects an empty controller.
            NpcRememberInfos.Add(info.ID, info);
        }
    }

    public SaveNpcRememberController Save()
    {
        SaveNpcRememberController save = new SaveNpcRememberController();

        foreach(var item in NpcRememberInfos)
        {
            save.SaveNpcRememberInfos.Add(new SaveNpcRememberController.SaveNpcRememberInfo
            {
                ID = item.Value.ID,
                IsRemember = item.Value.IsRemember,
                IsRememberName = item.Value.IsRememberName,
                IsRememberColony = item.Value.IsRememberColony
            });
        }

        return save;
    }

    /// <summary>
    /// Returns the existing entry when the ID is present, so repeated calls never reset its flags.
    /// </summary>
    public NpcRemberInfo TryAddEntry(Npc npc)
    {
        if(NpcRememberInfos.ContainsKey(npc.NTIdentity.ID))
        {
            return NpcRememberInfos[npc.NTIdentity.ID];
        }

        var remberInfo = new NpcRemberInfo()
        {
            ID = npc.NTIdentity.ID,
            IsRemember = true
        };
        this.NpcRememberInfos.Add(remberInfo.ID, remberInfo);

        return remberInfo;
    }

    /// <summary>
    /// Returns null rather than creating an entry, so a lookup never changes what is saved.
    /// </summary>
    public NpcRemberInfo TryGetEntry(Npc npc)
    {
        if (NpcRememberInfos.ContainsKey(npc.NTIdentity.ID))
        {
            return NpcRememberInfos[npc.NTIdentity.ID];
        }

        return null;
    }
}
