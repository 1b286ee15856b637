using System.Collections.Generic;
using UnityEngine;

public partial struct NTS_BUILDSTRUCTURE_DestroyE
{
    public long TimeStamp;  // for time derivation & reconstruction. Not interpolating or anything like that (at least not directly), but like restoring missed events and reconstructing state

    public Vector3 ExplosionPosition;   // explosion effect will be spawned away from the building (towards a random direction), because otherwise vis/aud effect will be inside building which looks weird
    public int ExplosionEffectID;  // index of explosion effect so that we know which one to spawn

    //structure & damage
    public int NTIdentiyIDInitCLIENT;   // the building whose components need to destroyed/damaged/... On the client.
    public int[] NTIdentidyIDs;       // the component IDs to destroy
    public NTS_BuildComponentDamageWT[] NTS_BuildComponentDamageWTs; // the components and their incurring damage. Will be used as long it isn't destroyed. If it gets destroyed the buildingcomponent destroy will be called anyway.

    //powersystems
    public NTS_PowerSystemStateChanges NTS_PowerSystemStateChanges;     // the changes of the power system states. Should not be added to normal structure damage messages but handled separately for logic.

    // dont worry about count limitations. the number of possible components in a structure are way below that cap at build time
    public short MaxLengthDestroyed;
    public short MaxLengthDamaged;
    public byte PartIndex;

    public int NTIdentityIDDamageDealer;
    public const int SPLIT_COUNT = 10;   // ids and damage entries per part of a split message

    /// <summary>
    /// The bool argument is ignored; it exists because a struct constructor needs a parameter.
    /// Arrays start empty rather than null so IsEmpty and ConvertToList can read Length.
    /// </summary>
    public NTS_BUILDSTRUCTURE_DestroyE(bool a)
    {
        TimeStamp = 0;
        ExplosionPosition = Vector3.zero;
        ExplosionEffectID = 0;
        NTIdentiyIDInitCLIENT = 0;
        NTIdentidyIDs = new int[0];
        NTS_BuildComponentDamageWTs = new NTS_BuildComponentDamageWT[0];
        NTS_PowerSystemStateChanges = NTS_PowerSystemStateChanges.Null(); ;
        MaxLengthDestroyed = 0;
        MaxLengthDamaged = 0;
        PartIndex = 0;

        // -1 marks that no damage dealer is known, unlike the other fields which default to 0.
        NTIdentityIDDamageDealer = -1;
    }

    public bool IsEmpty()
    {
        return NTIdentidyIDs.Length == 0 && NTS_BuildComponentDamageWTs.Length == 0 && NTS_PowerSystemStateChanges.IsEmpty();
    }

    /// <summary>
    /// One shared list is cleared on every call, so the returned list is only valid until the next
    /// ConvertToList call and must not be kept or used from two threads.
    /// </summary>
    static List<NTS_BUILDSTRUCTURE_DestroyE> list = new List<NTS_BUILDSTRUCTURE_DestroyE>();
    public static List<NTS_BUILDSTRUCTURE_DestroyE> ConvertToList(NTS_BUILDSTRUCTURE_DestroyE nts)
    {
        list.Clear();

        int nt = nts.NTIdentidyIDs.Length;
        int dm = nts.NTS_BuildComponentDamageWTs.Length;
        int totalLength = nt + dm;
        // Ceiling division. Example: with 25 entries and a split count of 10, (24 / 10) + 1 = 3
        // parts. With 0 entries it gives 0 parts, so an empty message produces an empty list.
        int partCount = (totalLength - 1) / SPLIT_COUNT + 1;    // https://stackoverflow.com/questions/8545445/how-to-round-up-the-result-of-integer-division
        int index = 0;

        // A single struct is reused for every part. Because it is a value type, each list.Add
        // stores a copy, and the fresh arrays per part keep the parts from sharing arrays.
        NTS_BUILDSTRUCTURE_DestroyE newNTS = new NTS_BUILDSTRUCTURE_DestroyE(true);

        newNTS.NTIdentiyIDInitCLIENT = nts.NTIdentiyIDInitCLIENT;           // still valid for all. used for identifying where it is
        newNTS.TimeStamp = nts.TimeStamp;                                   // still valid
        newNTS.NTIdentityIDDamageDealer = nts.NTIdentityIDDamageDealer;     // still valid - apparently needed to not break the structure destroying
        newNTS.ExplosionPosition = nts.ExplosionPosition;
        newNTS.ExplosionEffectID = nts.ExplosionEffectID;
        // Carries the full counts so the receiver can allocate both arrays when part 0 arrives.
        // The short cast means counts above short.MaxValue wrap.
        newNTS.MaxLengthDestroyed = (short)nt;
        newNTS.MaxLengthDamaged = (short)dm;

        for (int i = 0; i < partCount; i++)
        {
            newNTS.PartIndex = (byte)i;

            // Destroyed IDs fill the parts first. Damage entries only start once every ID has been
            // placed, and they share the rest of that part's slots.
            int maxDestroyCount = Mathf.Clamp(nt - (index), 0, SPLIT_COUNT);
            newNTS.NTIdentidyIDs = new int[maxDestroyCount];
            for (int j = 0; j < maxDestroyCount; j++)
            {
                newNTS.NTIdentidyIDs[j] = nts.NTIdentidyIDs[index];
                index++;
            }
            int maxDamageCount = 0;
            if (index >= nt)
            {
                maxDamageCount = Mathf.Clamp(totalLength - (index), 0, SPLIT_COUNT - maxDestroyCount);
            }
            newNTS.NTS_BuildComponentDamageWTs = new NTS_BuildComponentDamageWT[maxDamageCount];
            for (int j = 0; j < maxDamageCount; j++)
            {
                newNTS.NTS_BuildComponentDamageWTs[j] = nts.NTS_BuildComponentDamageWTs[index - (nt)];
                index++;
            }

            // Power changes go only on the final part. Earlier parts keep the empty value from the
            // constructor.
            if (i == partCount - 1)  // only send this part on last one
            {
                newNTS.NTS_PowerSystemStateChanges = nts.NTS_PowerSystemStateChanges.GetCopy();
            }

            list.Add(newNTS);
        }
        return list;
    }

    /// <summary>
    /// Rebuilds a split message into nts part by part. Returns true only when the last part has
    /// been merged. Parts must start with index 0, because only that part allocates the target
    /// arrays.
    /// </summary>
    public static bool Combine(NTS_BUILDSTRUCTURE_DestroyE ntsNew, ref NTS_BUILDSTRUCTURE_DestroyE nts)
    {
        int partIndex = ntsNew.PartIndex;

        nts.NTIdentiyIDInitCLIENT = ntsNew.NTIdentiyIDInitCLIENT;
        nts.TimeStamp = ntsNew.TimeStamp;
        nts.NTIdentityIDDamageDealer = ntsNew.NTIdentityIDDamageDealer;
        nts.ExplosionPosition = ntsNew.ExplosionPosition;
        nts.ExplosionEffectID = ntsNew.ExplosionEffectID;
        // Every part overwrites the power changes, so only the last part's copy, the one carrying
        // data, survives if parts arrive in order.
        nts.NTS_PowerSystemStateChanges = ntsNew.NTS_PowerSystemStateChanges.GetCopy();

        if (partIndex == 0)
        {
            nts.NTIdentidyIDs = new int[Mathf.Max(0, (int)ntsNew.MaxLengthDestroyed)];
            nts.NTS_BuildComponentDamageWTs = new NTS_BuildComponentDamageWT[Mathf.Max(0, (int)ntsNew.MaxLengthDamaged)];
        }

        // A non-zero part that arrives before any part 0 finds no arrays and is rejected.
        if (nts.NTIdentidyIDs == null || nts.NTS_BuildComponentDamageWTs == null)
        {
            return false;
        }

        int receivedDestroyCount = ntsNew.NTIdentidyIDs != null ? ntsNew.NTIdentidyIDs.Length : 0;
        int receivedDamageCount = ntsNew.NTS_BuildComponentDamageWTs != null ? ntsNew.NTS_BuildComponentDamageWTs.Length : 0;

        int nt = nts.NTIdentidyIDs.Length;
        int dm = nts.NTS_BuildComponentDamageWTs.Length;
        int totalLength = nt + dm;
        int partCount = (totalLength - 1) / SPLIT_COUNT + 1;    // https://stackoverflow.com/questions/8545445/how-to-round-up-the-result-of-integer-division
        // Each part except possibly the last is full, so a part begins at SPLIT_COUNT times its
        // index. This matches the layout ConvertToList produces.
        int index = SPLIT_COUNT * partIndex;

        // Limited by the received count as well, so a short or malformed part cannot read past its
        // own array.
        int maxDestroyCount = Mathf.Min(Mathf.Clamp(nt - (index), 0, SPLIT_COUNT), receivedDestroyCount);
        for (int j = 0; j < maxDestroyCount; j++)
        {
            nts.NTIdentidyIDs[index] = ntsNew.NTIdentidyIDs[j];
            index++;
        }
        int maxDamageCount = 0;
        if (index >= nt)
        {
            maxDamageCount = Mathf.Clamp(totalLength - (index), 0, SPLIT_COUNT - maxDestroyCount);
        }
        int damageCopyCount = Mathf.Min(receivedDamageCount, maxDamageCount);
        for (int j = 0; j < damageCopyCount; j++)
        {
            nts.NTS_BuildComponentDamageWTs[index - (nt)] = ntsNew.NTS_BuildComponentDamageWTs[j];
            index++;
        }

        if (partIndex == partCount - 1)
        {
            return true;
        }
        return false;
    }
}
