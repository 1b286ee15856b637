/*
 * Base behaviour for a placed build component. It holds the item it was built from, its terrain
 * block, rotation and network identity, and the list of terrain blocks the build affected. It also
 * has a progress lock that records which object, such as an NPC, currently holds it. The lock
 * methods forward to that lock, and GetCurrentNpcJob reads the job of the NPC holding it. GetName
 * appends a coloured level tag when a linked AI controller reports a level. The
 * GetValidTerrainBlockForNpcBuild overloads chain from a creature to its current block, then to a
 * yaw angle, then to the core search, which returns a reachable build-action block near the start.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class BuildComponentBase : MonoBehaviour
{
    public ItemBuildComponent ItemBuildComponent;
    public TerrainBlock TerrainBlock;
    public ROATATION_TYPE RotationType;
    /// <summary>
    /// NULL is the value CheckIsFoundation reads as a block that is not a connector.
    /// </summary>
    public enum CONNECTOR_TYPE { NULL, FOUNDATION, FOUNDATION_TO_WALL, WALL_TO_ROOF, FURNITURE, CRENELATION, POWER_CONNECTOR, DOOR_FRAME, DOOR, ROOF, WINDOW_FRAME, WINDOW, CHIMNEY, WALL_SLOT, POWER_CONNECTOR_WALL_SLOT, DEEP_DRILLING, FENCE, FENCE_DOOR, AIR_BLOCK, ON_ROOF, WALL_DECORATION, STAIR_TOP}

    public NTIdentity NTIdentity = new NTIdentity();

    /// <summary>
    /// Lock held while an NPC works on this component; IsLocked, SetLockedNT, GetLockedObject and
    /// GetCurrentNpcJob all go through it.
    /// </summary>
    public TProgressLock ProgressLockInNpcProgress = new TProgressLock();

    /// <summary>
    /// When set and its GetLevel is not -1, GetName adds a level suffix to the title.
    /// </summary>
    public AIControllerBase LinkedAIController;

    public TerrainBlockBuildResultInfo TerrainBlockBuildResultInfo = new TerrainBlockBuildResultInfo();

    /// <summary>
    /// Keeps TerrainBlocksAffected free of duplicates: a block already in the list is not added
    /// again.
    /// </summary>
    public virtual void AddTerrainBlockAffected(TerrainBlock terrainBlock)
    {
        if (!TerrainBlockBuildResultInfo.TerrainBlocksAffected.Contains(terrainBlock))
        {
            TerrainBlockBuildResultInfo.TerrainBlocksAffected.Add(terrainBlock);
        }
    }

    /// <summary>
    /// Empty in this class; BuildComponentTransparentConroller.SetIsFoundation calls it to reapply
    /// visibility.
    /// </summary>
    public virtual void ResetTransparency()
    {

    }

    /// <summary>
    /// Enum values equal the rotation in degrees, so casting to int gives the angle, e.g. DEG_270
    /// gives 270.
    /// </summary>
    public enum ROATATION_TYPE { DEG_0 = 0, DEG_90 = 90, DEG_180 = 180, DEG_270 = 270 }

    public virtual string GetName()
    {
        if(LinkedAIController != null && LinkedAIController.GetLevel() != -1)
        {
            // Text colour comes from the AI player that owns this component, found by owner ID, as
            // an RGBA hex string without the leading #, which is added below.
            string levelbracket = ColorUtility.ToHtmlStringRGBA(AIPlayerManager.GetAIPlayer(NTIdentity.OwnerID).AIPlayerMaterialContainer.MCs.ColorText);
            // Result is the item title followed by a rich-text colour tag wrapping the localized
            // level label and level number, closed by </color>.
            return ItemBuildComponent.PSIItem.Title + "<color=#" + levelbracket + ">" + 
                LanguageManager.GetEntryAndReplaceValues(PCT.DEF_VALUE_S, new string[] { LanguageManager.GetEntry("ui_ingame_bcmain_title_level") + " " + LinkedAIController.GetLevel() }) + "</color>";
        }
        // Without a linked controller, or when it reports level -1, the plain item title is
        // returned.
        return ItemBuildComponent.PSIItem.Title;
    }

    public virtual bool IsLocked()
    {
        return ProgressLockInNpcProgress.IsLocked();
    }

    public virtual void SetLockedNT(object referencedObject, bool isLock, int ownerID)
    {
        ProgressLockInNpcProgress.SetLockedNT(referencedObject, isLock, ownerID);
    }

    public virtual object GetLockedObject()
    {
        return ProgressLockInNpcProgress.GetReferencedObject();
    }

    public virtual JobBase GetCurrentNpcJob()
    {
        // The cast yields null when the lock holder is not an Npc, which fails this check and
        // leads to the null return.
        if (GetLockedObject() as Npc)
        {
            Npc npc = (Npc)GetLockedObject();
            return npc.NpcJobController.CurrentJob;
        }
        return null;
    }

    /// <summary>
    /// Returns false as soon as an affected connector block has an inactive block below it, as
    /// returned by TF.TerrainBlockBottomBlock; an empty list or one without connector blocks gives
    /// true.
    /// </summary>
    public bool CheckIsFoundation()
    {
        //foundation check
        foreach (TerrainBlock affterTB in TerrainBlockBuildResultInfo.TerrainBlocksAffected)
        {
            CONNECTOR_TYPE connectorType = MainManager.TerrainBlockInfoDataBase.IsConnectorTerrainBlock(affterTB, null);
            if (connectorType != CONNECTOR_TYPE.NULL)
            {
                TerrainBlock bottomKeyBlock = TF.TerrainBlockBottomBlock(affterTB);
                if (!bottomKeyBlock.IsActive)
                {
                    return false;
                }
            }
        }
        return true;
    }

    public virtual TerrainBlock GetValidTerrainBlockForNpcBuild(Creature creature, ref float endRotation, HashSet<TerrainNavLevel> invalidTerrainNavLevels = null)
    {
        // Resolves the creature's move controller and passes its current terrain block and TPNL
        // value to the next overload.
        MoveController mc = Creature.TryGetMoveControllerOfCreature(creature);
        return GetValidTerrainBlockForNpcBuild(mc.GetCurrentTerrainBlock(), mc.TPNL, ref endRotation, invalidTerrainNavLevels);
    }

    public virtual TerrainBlock GetValidTerrainBlockForNpcBuild(TerrainBlock terrainBlockStart, uint tpnl, ref float endRotation, HashSet<TerrainNavLevel> invalidTerrainNavLevels = null)
    {
        Vector3 endRotationV = Vector3.zero;
        // The core search writes into endRotationV the direction the NPC should face at the found
        // block.
        TerrainBlock validTerrainBlock = GetValidTerrainBlockForNpcBuild(terrainBlockStart, tpnl, ref endRotationV, invalidTerrainNavLevels);
        if (validTerrainBlock != null)
        {
            // Converts that direction to a yaw: LookRotation with world up, then its Y Euler
            // angle, e.g. direction (1,0,0) gives 90 degrees.
            endRotation = Quaternion.LookRotation(endRotationV,Vector3.up).eulerAngles.y;
            return validTerrainBlock;
        }
        // When nothing is found, endRotation keeps the value the caller passed in.
        return null;
    }

    /// <summary>
    /// Returns the first reachable build-action block, in search order, whose top block has no pre
    /// component. If every reachable block has one, it returns the first reachable block, and null
    /// when none is reachable. When invalidTerrainNavLevels is given, blocks whose highest nav
    /// level is in the set are skipped, and levels found unreachable are added to it so later calls
    /// sharing the set skip them too.
    /// </summary>
    public virtual TerrainBlock GetValidTerrainBlockForNpcBuild(TerrainBlock terrainBlockStart, uint tpnl, ref Vector3 endRotation, HashSet<TerrainNavLevel> invalidTerrainNavLevels)
    {
        TerrainBlock unknownShortest = null;

        TerrainBlock validTerrainBlock = null;

        // The shared search is cleared first so members of an earlier search do not mix into this
        // one.
        TDistanceSearch.Clear();
        for (int i = 0; i < TerrainBlockBuildResultInfo.TerrainBlockNpcJobActionsBuild.Count; i++)
        {
            // Actions without a block, or whose block has no nav level, are left out of the
            // search.
            if(TerrainBlockBuildResultInfo.TerrainBlockNpcJobActionsBuild[i].TerrainBlock == null || TerrainBlockBuildResultInfo.TerrainBlockNpcJobActionsBuild[i].TerrainBlock.TerrainNavLevel == null)
            {
                continue;
            }
            // Each action is registered with its block index as its position, so distances are
            // measured in block-index space.
            TDistanceSearch.Add(TerrainBlockBuildResultInfo.TerrainBlockNpcJobActionsBuild[i], 
                (Vector3)TerrainBlockBuildResultInfo.TerrainBlockNpcJobActionsBuild[i].TerrainBlock.TerrainBlockIndex, 0f);
        }
        // Searches in 3D from the start block index; the loop below takes members in the order
        // this search leaves them and keeps the first acceptable one.
        TDistanceSearch.SearchSL((Vector3)terrainBlockStart.TerrainBlockIndex, TDistanceSearch.MODE.SEARCH_3D, false);

        foreach (TDistanceMember member in TDistanceSearch.TDistanceMembers)
        {
            TerrainBlocKNpcJobAction tbNpcJA = (TerrainBlocKNpcJobAction)member.ReferencedObject;
            // Blocks that are not walkable are never candidates.
            if (tbNpcJA == null || !tbNpcJA.TerrainBlock.IsWalkable)
            {
                continue;
            }

            if(invalidTerrainNavLevels != null)
            {
                TerrainNavLevel tnl = TerrainNavigationManager.GetHighestTerrainNavLevel(tbNpcJA.TerrainBlock.TerrainNavLevel);
                if(tnl != null && invalidTerrainNavLevels.Contains(tnl))
                {
                    continue;
                }
            }

            // An unreachable candidate marks its highest nav level invalid, so later candidates on
            // that level are skipped here and in later calls sharing the set.
            if (!TerrainPathManager.IsTerrainPathValidOnly(terrainBlockStart, tbNpcJA.TerrainBlock, tpnl))
            {
                if (invalidTerrainNavLevels != null)
                {
                    TerrainNavLevel tnl = TerrainNavigationManager.GetHighestTerrainNavLevel(tbNpcJA.TerrainBlock.TerrainNavLevel);
                    if (tnl != null)
                    {
                        invalidTerrainNavLevels.Add(tnl);
                    }
                }

                continue;
            }

            //fallback - first block valid
            if(unknownShortest == null)
            {
                // The first reachable block is remembered with its rotation as the fallback, even
                // if it is then rejected for a pre component.
                unknownShortest = tbNpcJA.TerrainBlock;
                endRotation = tbNpcJA.EndRotation;
            }
            // A pre build component on the top block of the candidate keeps it from being the
            // preferred result.
            BuildComponentPre isPre = MainManager.TerrainBlockInfoDataBase.IsBlockByAnyBuildComponentPre(TF.TerrainBlockTopBlock(tbNpcJA.TerrainBlock));

            if (isPre != null)
            {
                continue;
            }


            //since with this search only valid navLevels are checked
            validTerrainBlock = tbNpcJA.TerrainBlock;
            // The rotation of the chosen action overwrites the fallback rotation.
            endRotation = tbNpcJA.EndRotation;
            break;
        }

        if (validTerrainBlock != null)
        {
            return validTerrainBlock;
        }

        // Null when no candidate passed the walkable, nav-level and path checks.
        return unknownShortest;
    }
}
