/*
 * Tracks furniture moves as pairs, each made of a placed build component and the planned build
 * component (pre) at its target spot, all kept in one static list that every lookup scans in
 * order. TryAddMoveInfoFromBuild creates or replaces a pair. UnlinkBuildComponentPre removes a
 * pair, and a cancel goes from the client as a network action to the server, which destroys the
 * pre. Per-type state (bed NPCs, card game index, turret flags, picture key) is packed into an
 * NTS_MoveBuildComponentInfo and later applied to the moved component by
 * TryUpdateNTS_MoveBuildComponentInfo. Save and Load store each pair as two network identity IDs,
 * and Load drops any pair in which either ID no longer resolves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class BuildMoveManager
{
    /// <summary>
    /// Shared by every method here. A component appears in at most one pair, because adding
    /// replaces any pair that matches either side.
    /// </summary>
    public static List<BuildMoveManager.BuildMoveInfo> BuildMoveInfos;

    /// <summary>
    /// Distance mapped against this range scales the build time of a move.
    /// </summary>
    private static float MAX_RANGE_BUILD_TIME;

    /// <summary>
    /// The largest extra fraction of the base build time that a long move adds, which is +80%.
    /// </summary>
    private static float MAX_MODIFIER_BUILD_TRIME;

    static BuildMoveManager()
    {
        BuildMoveManager.BuildMoveInfos = new List<BuildMoveManager.BuildMoveInfo>();
        BuildMoveManager.MAX_RANGE_BUILD_TIME = 50f;
        BuildMoveManager.MAX_MODIFIER_BUILD_TRIME = 0.8f;
    }

    public static void Init()
    {
    }

    /// <summary>
    /// Clears the pre's slots and marks it full, then restarts its progress with the
    /// distance-scaled time before the pair is linked. If a pair already holds b or bPre, the old
    /// pre goes into the caller's destroy list and is replaced by bPre, so one component never has
    /// two pending targets. The UI is refreshed last, so it sees the updated list.
    /// </summary>
    public static void TryAddMoveInfoFromBuild(BuildComponent b, BuildComponentPre bPre, List<BuildComponentPre> buildComponentsPreToDestroy)
    {
        bPre.BCIB.BCIBSlots.Clear();
        bPre.BCIB.IsFull = true;
        bPre.NTProgressController.ReInit(BuildMoveManager.CalculateBuildTimeOnRange(b, bPre.transform.position));
        BuildMoveManager.BuildMoveInfo buildMoveInfo = BuildMoveManager.GetBuildMoveInfo(b, bPre);
        if (buildMoveInfo == null)
        {
            BuildMoveManager.AddBuildMoveInfo(b, bPre);
        }
        else
        {
            buildComponentsPreToDestroy.Add(buildMoveInfo.BuildComponentPre);
            buildMoveInfo.BuildComponentPre = bPre;
        }
        BuildMoveManager.TryReInitMoveFurnitureIcon(b);
        PlayerBuildComponentController.TryReInitBuildComponent(b);
    }

    private static void AddBuildMoveInfo(BuildComponent b, BuildComponentPre bPre)
    {
        BuildMoveManager.BuildMoveInfo buildMoveInfo = new BuildMoveManager.BuildMoveInfo()
        {
            BuildComponent = b,
            BuildComponentPre = bPre
        };
        BuildMoveManager.BuildMoveInfos.Add(buildMoveInfo);
    }

    /// <summary>
    /// Result = base + standardized * base * 0.8, where standardized maps the distance against
    /// 0..50. For example, a base of 10 with standardized 0.5 gives 10 + 0.5*10*0.8 = 14, and
    /// standardized 1 gives 18.
    /// </summary>
    public static float CalculateBuildTimeOnRange(BuildComponent b, Vector3 positionTarget)
    {
        float buildTime = b.ItemBuildComponent.PSIBuildInfo.BuildTime;
        float single = Vector3.Distance(b.transform.position, positionTarget);
        float standardized = MathFunctions.Map0To1(single, 0f, BuildMoveManager.MAX_RANGE_BUILD_TIME);
        buildTime += standardized * buildTime * BuildMoveManager.MAX_MODIFIER_BUILD_TRIME;
        return buildTime;
    }

    /// <summary>
    /// Sends the cancel request only when a live pre exists. The server repeats the same check
    /// before it destroys anything.
    /// </summary>
    public static void TryCancelBuildComponentMoveClient(BuildComponent b)
    {
        BuildMoveManager.BuildMoveInfo buildMoveInfo = BuildMoveManager.GetBuildMoveInfo(b);
        if (buildMoveInfo == null || buildMoveInfo.BuildComponentPre == null || BMF.IsBCDestroyed(buildMoveInfo.BuildComponentPre))
        {
            return;
        }
        NTS_MoveBuildComponentAction nTSMoveBuildComponentAction = new NTS_MoveBuildComponentAction()
        {
            NTIdentidyID = b.NTIdentity.ID
        };
        MainManager.NetworkMainManager.NetworkBuildingManager.SendBuildMoveBuildComponentActionClient(nTSMoveBuildComponentAction);
    }

    /// <summary>
    /// Packs type-specific state into the network info, and the Type numbers match BMI_NTS_TYPE (1
    /// bed, 2 entertainment, 3 turret, 4 on-wall). Any other component keeps the Null() value, so
    /// TryUpdateNTS_MoveBuildComponentInfo does nothing for it.
    /// </summary>
    public static NTS_MoveBuildComponentInfo CreateNTS_MoveBuildComponentInfo(BuildMoveManager.BuildMoveInfo bMI)
    {
        NTS_MoveBuildComponentInfo nTSMoveBuildComponentInfo = NTS_MoveBuildComponentInfo.Null();
        if (bMI.BuildComponent is BuildComponentBed)
        {
            BuildComponentBed component = bMI.BuildComponent as BuildComponentBed;
            nTSMoveBuildComponentInfo.Type = 1;
            nTSMoveBuildComponentInfo.IDs0 = new int[component.BedSlots.Count];
            // Writes one ID per bed slot, in slot order, so the receiver can put each NPC back
            // into the same slot index.
            for (int i = 0; i < component.BedSlots.Count; i++)
            {
                nTSMoveBuildComponentInfo.IDs0[i] = NTIdentityManager.GetIDOfObject(component.BedSlots[i].ReferencedNpc);
            }
        }
        else if (bMI.BuildComponent is BuildComponentEntertainment)
        {
            BuildComponentEntertainment buildComponentEntertainment = bMI.BuildComponent as BuildComponentEntertainment;
            nTSMoveBuildComponentInfo.Type = 2;
            nTSMoveBuildComponentInfo.IDs0 = new int[1];
            nTSMoveBuildComponentInfo.IDs0[0] = buildComponentEntertainment.CardGameController.CurrentCardGameIndex;
        }
        else if (bMI.BuildComponent is BuildComponentTurret)
        {
            BuildComponentTurret buildComponentTurret = bMI.BuildComponent as BuildComponentTurret;
            nTSMoveBuildComponentInfo.Type = 3;
            nTSMoveBuildComponentInfo.IDs0 = new int[4];
            // The four turret flags go in as 0/1 in a fixed order, and the turret's InitFromMove
            // receives that same array.
            nTSMoveBuildComponentInfo.IDs0[0] = (buildComponentTurret.WantBoolShootNpcsMain.CurrentValue ? 1 : 0);
            nTSMoveBuildComponentInfo.IDs0[1] = (buildComponentTurret.WantBoolShootNpcsHostile.CurrentValue ? 1 : 0);
            nTSMoveBuildComponentInfo.IDs0[2] = (buildComponentTurret.WantBoolShootAnimalsMain.CurrentValue ? 1 : 0);
            nTSMoveBuildComponentInfo.IDs0[3] = (buildComponentTurret.WantBoolShootAnimalsHostile.CurrentValue ? 1 : 0);
        }
        else if (bMI.BuildComponent is BuildComponentOnWall)
        {
            BuildComponentOnWall buildComponentOnWall = bMI.BuildComponent as BuildComponentOnWall;
            nTSMoveBuildComponentInfo.Type = 4;
            nTSMoveBuildComponentInfo.Strings0 = new string[1];
            // A null picture key is sent as an empty string, so the array never holds null.
            nTSMoveBuildComponentInfo.Strings0[0] = (buildComponentOnWall.PictureController.PictureKey == null ? string.Empty : buildComponentOnWall.PictureController.PictureKey);
        }
        return nTSMoveBuildComponentInfo;
    }

    public static void DestroyAll()
    {
        BuildMoveManager.BuildMoveInfos.Clear();
    }

    /// <summary>
    /// Matches a pair when b is either the placed component or its pre, so one lookup serves both
    /// sides.
    /// </summary>
    public static BuildMoveManager.BuildMoveInfo GetBuildMoveInfo(BuildComponentBase b)
    {
        foreach (BuildMoveManager.BuildMoveInfo buildMoveInfo in BuildMoveManager.BuildMoveInfos)
        {
            if (buildMoveInfo.BuildComponent != b && buildMoveInfo.BuildComponentPre != b)
            {
                continue;
            }
            return buildMoveInfo;
        }
        return null;
    }

    /// <summary>
    /// Matches when either the component or the pre is the same, and the first such pair in the
    /// list wins.
    /// </summary>
    public static BuildMoveManager.BuildMoveInfo GetBuildMoveInfo(BuildComponent b, BuildComponentPre bPre)
    {
        foreach (BuildMoveManager.BuildMoveInfo buildMoveInfo in BuildMoveManager.BuildMoveInfos)
        {
            if (buildMoveInfo.BuildComponent != b && !(buildMoveInfo.BuildComponentPre == bPre))
            {
                continue;
            }
            return buildMoveInfo;
        }
        return null;
    }

    /// <summary>
    /// Returns the pre linked to b, or null when b is null, cannot be moved, or has no pair.
    /// </summary>
    public static BuildComponentPre GetBuildMoveBuildComponentPreDestroy(BuildComponentBase b)
    {
        if (b == null || !b.ItemBuildComponent.PSIBuildGeneral.IsMoveAllowed)
        {
            return null;
        }
        BuildMoveManager.BuildMoveInfo buildMoveInfo = BuildMoveManager.GetBuildMoveInfo(b);
        if (buildMoveInfo != null)
        {
            return buildMoveInfo.BuildComponentPre;
        }
        return null;
    }

    /// <summary>
    /// Removes the pair that holds this pre, then refreshes the original component's move icon and
    /// player UI so it no longer shows as moving.
    /// </summary>
    public static void UnlinkBuildComponentPre(BuildComponentPre b)
    {
        if (b == null || !b.ItemBuildComponent.PSIBuildGeneral.IsMoveAllowed)
        {
            return;
        }
        BuildMoveManager.BuildMoveInfo buildMoveInfo = BuildMoveManager.GetBuildMoveInfo(b);
        if (buildMoveInfo != null)
        {
            BuildMoveManager.BuildMoveInfos.Remove(buildMoveInfo);
            BuildMoveManager.TryReInitMoveFurnitureIcon(buildMoveInfo.BuildComponent);
            PlayerBuildComponentController.TryReInitBuildComponent(buildMoveInfo.BuildComponent);
        }
    }

    public static bool IsBuildComponentValidMove(BuildComponent b)
    {
        if (BMF.IsBCDestroyed(b) || !b.ItemBuildComponent.PSIBuildGeneral.IsMoveAllowed)
        {
            return false;
        }
        return true;
    }

    public static bool IsTurretOnTarget(BuildComponent b)
    {
        // True only for a turret that currently has a target. Every other component type gives
        // false.
        return !(b is BuildComponentTurret) ? false : ((BuildComponentTurret)b).BCCombatController.StatusControllerTarget != null;
    }

    /// <summary>
    /// Resolves both IDs through NTIdentityManager, so it has to run after those objects are
    /// registered. A pair that resolves to null on either side is skipped.
    /// </summary>
    public static void Load(SaveBuildMoveManager save)
    {
        foreach (SaveBuildMoveManager.SaveBuildMoveInfo buildMoveInfo in save.BuildMoveInfos)
        {
            BuildMoveManager.BuildMoveInfo buildMoveInfo1 = new BuildMoveManager.BuildMoveInfo();
            buildMoveInfo1.Load(buildMoveInfo);
            if (buildMoveInfo1.IsNull())
            {
                continue;
            }
            BuildMoveManager.BuildMoveInfos.Add(buildMoveInfo1);
            BuildMoveManager.TryReInitMoveFurnitureIcon(buildMoveInfo1.BuildComponent);
        }
    }

    /// <summary>
    /// On damage, an NPC that holds the lock on the planned target has its job ended with the
    /// damaged reason.
    /// </summary>
    public static void OnDamageBuildComponentActionServer(BuildComponent b)
    {
        if (b == null || !b.ItemBuildComponent.PSIBuildGeneral.IsMoveAllowed)
        {
            return;
        }
        BuildMoveManager.BuildMoveInfo buildMoveInfo = BuildMoveManager.GetBuildMoveInfo(b);
        if (buildMoveInfo == null)
        {
            return;
        }
        if (buildMoveInfo.BuildComponentPre != null && buildMoveInfo.BuildComponentPre.GetLockedObject() is Npc)
        {
            NpcJobManager.FinishJobServer(buildMoveInfo.BuildComponentPre.GetLockedObject() as Npc, JobBase.JOB_FINISHREASON_BUILDCOMPONENT_DAMAGED);
        }
    }

    /// <summary>
    /// Clearing a target (null) is ignored. Only setting a new target ends the locking NPC's job.
    /// </summary>
    public static void OnTurretSetTarget(BuildComponent b, StatusController statusControllerTarget)
    {
        if (statusControllerTarget == null)
        {
            return;
        }
        if (b == null || !b.ItemBuildComponent.PSIBuildGeneral.IsMoveAllowed)
        {
            return;
        }
        BuildMoveManager.BuildMoveInfo buildMoveInfo = BuildMoveManager.GetBuildMoveInfo(b);
        if (buildMoveInfo == null)
        {
            return;
        }
        if (buildMoveInfo.BuildComponentPre != null && buildMoveInfo.BuildComponentPre.GetLockedObject() is Npc)
        {
            NpcJobManager.FinishJobServer(buildMoveInfo.BuildComponentPre.GetLockedObject() as Npc, JobBase.JOB_FINISHREASON_BUILDCOMPONENT_SETTARGET);
        }
    }

    /// <summary>
    /// Writes each pair as the NTIdentity IDs of both ends, which Load later turns back into
    /// objects.
    /// </summary>
    public static SaveBuildMoveManager Save()
    {
        SaveBuildMoveManager saveBuildMoveManager = new SaveBuildMoveManager();
        foreach (BuildMoveManager.BuildMoveInfo buildMoveInfo in BuildMoveManager.BuildMoveInfos)
        {
            saveBuildMoveManager.BuildMoveInfos.Add(buildMoveInfo.Save());
        }
        return saveBuildMoveManager;
    }

    /// <summary>
    /// Runs on the server. It looks up the component by the sent ID and destroys its pre through
    /// BuildStructureManager, unless no pair exists or the pre is already destroyed.
    /// </summary>
    public static void TryCancelBuildComponentMoveServer(NTS_MoveBuildComponentAction nts)
    {
        BuildComponent objectAs = NTIdentityManager.GetObjectAs<BuildComponent>(nts.NTIdentidyID);
        BuildMoveManager.BuildMoveInfo buildMoveInfo = BuildMoveManager.GetBuildMoveInfo(objectAs);
        if (buildMoveInfo == null || buildMoveInfo.BuildComponentPre == null || BMF.IsBCDestroyed(buildMoveInfo.BuildComponentPre))
        {
            return;
        }
        BuildStructureManager.DestroyBuildComponentPreServer(buildMoveInfo.BuildComponentPre);
    }

    public static void TryReInitMoveFurnitureIcon(BuildComponent b)
    {
        if (b == null || b.BCM == null || b.BCM.UIIconFuelRequiredPanelScript == null || !b.ItemBuildComponent.PSIBuildGeneral.IsMoveAllowed)
        {
            return;
        }
        BuildMoveManager.BuildMoveInfo buildMoveInfo = BuildMoveManager.GetBuildMoveInfo(b);
        b.BCM.UIIconFuelRequiredPanelScript.SetIsMoveFurniture(buildMoveInfo != null);
    }

    public static void TryUpdateNTS_MoveBuildComponentInfo(BuildComponent b, NTS_MoveBuildComponentInfo nts, long timeStamp)
    {
        // The int Type comes from CreateNTS_MoveBuildComponentInfo and is read back through this
        // enum's order.
        BuildMoveManager.BMI_NTS_TYPE type = (BuildMoveManager.BMI_NTS_TYPE)nts.Type;
        if (type == BuildMoveManager.BMI_NTS_TYPE.NULL)
        {
            return;
        }
        if (type == BuildMoveManager.BMI_NTS_TYPE.BED)
        {
            BuildComponentBed component = b as BuildComponentBed;
            // Each bed slot ID is resolved separately. An NPC that cannot be found is skipped, and
            // the rest keep their original slot index i together with the timestamp.
            for (int i = 0; i < nts.IDs0.Length; i++)
            {
                Npc objectAs = NTIdentityManager.GetObjectAs<Npc>(nts.IDs0[i]);
                if (objectAs != null)
                {
                    component.LinkNpcMove(objectAs, i, timeStamp);
                }
            }
        }
        else if (type == BuildMoveManager.BMI_NTS_TYPE.ENTERTAINMENT)
        {
            BuildComponentEntertainment buildComponentEntertainment = b as BuildComponentEntertainment;
            buildComponentEntertainment.InitFromMove(nts.IDs0[0]);
        }
        else if (type == BuildMoveManager.BMI_NTS_TYPE.TURRET)
        {
            BuildComponentTurret buildComponentTurret = b as BuildComponentTurret;
            buildComponentTurret.InitFromMove(nts.IDs0);
        }
        else if (type == BuildMoveManager.BMI_NTS_TYPE.ON_WALL)
        {
            BuildComponentOnWall buildComponentOnWall = b as BuildComponentOnWall;
            buildComponentOnWall.InitFromMove(nts.Strings0[0]);
        }
    }

    /// <summary>
    /// The order of these values defines the Type numbers carried over the network, 0 to 4.
    /// </summary>
    public enum BMI_NTS_TYPE
    {
        NULL,
        BED,
        ENTERTAINMENT,
        TURRET,
        ON_WALL
    }

    /// <summary>
    /// One pending move: the existing component and its planned placement. A pair counts as null
    /// when either side is missing.
    /// </summary>
    public class BuildMoveInfo
    {
        public BuildComponent BuildComponent;

        public BuildComponentPre BuildComponentPre;

        public BuildMoveInfo()
        {
        }

        public SaveBuildMoveManager.SaveBuildMoveInfo Save()
        {
            return new SaveBuildMoveManager.SaveBuildMoveInfo()
            {
                BuildComponentID = this.BuildComponent.NTIdentity.ID,
                BuildComponentPreID = this.BuildComponentPre.NTIdentity.ID
            };
        }

        public bool IsNull()
        {
            return this.BuildComponent == null || this.BuildComponentPre == null;
        }

        public void Load(SaveBuildMoveManager.SaveBuildMoveInfo save)
        {
            this.BuildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(save.BuildComponentID);
            this.BuildComponentPre = NTIdentityManager.GetObjectAs<BuildComponentPre>(save.BuildComponentPreID);
        }
    }
}
