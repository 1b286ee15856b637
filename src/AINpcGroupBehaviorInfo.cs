/*
 * AINpcGroupBehaviorInfoKS holds a key that AINpcCreateManager matches against loaded
 * AINpcGroupBehaviorInfo entries by KeyThis, falling back to "default"; each entry holds sleep and
 * bed-search flags, search radii, ID lists and excluded trait types.
 */
using System.Collections.Generic;


public class AINpcGroupBehaviorInfoKS
{
    public string KeyInfo = "default";
}

public class AINpcGroupBehaviorInfo
{
    public bool IsSleepingInField = false;
    public bool IsSearchGuestBed = false;

    public string KeyThis = "default";
    public float SearchRadiusInField = 50;
    public float SearchRadiusGuestBed = 50;
    public List<int> SMIDsSleptOnGround = new List<int>();
    public List<int> SMIDsSleptInCheapBed = new List<int>();
    public List<int> SMIDsSleptInNormalBed = new List<int>();
    public List<int> SMIDsCaptiveTemporary = new List<int>();
    public List<NpcTraitManager.TRAIT_TYPE> TraitTypesMoodExcluded = new List<NpcTraitManager.TRAIT_TYPE>();
}
