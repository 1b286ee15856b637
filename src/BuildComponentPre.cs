/*
 * Represents a building still under construction. It tracks build progress, fail progress,
 * required items (BCIB) and priority. From the item's build info it maps rotated offsets to
 * terrain blocks for NPC build and job spots and for special blocks. Init relies on
 * ItemBuildComponent, TerrainBlock and RotationType already being set, for example by Load. Item
 * delivery runs on the server per target, is sent as one batched message, and is applied on
 * clients entry by entry through AddItemFromNTS.
 */
using UnityEngine;

public class BuildComponentPre : BuildComponentBase
{
    public BuildComponentStatusControllerPre BuildComponentStatusControllerPre { get; set; }
    [SerializeField]
    public TerrainBlockBuildInfo TerrainBlockBuildInfo;


    [SerializeField]
    public BuildComponentTransparentConroller BuildComponentTransparentConroller;


    public NTProgressController NTProgressController = new NTProgressController();
    public NTProgressFailController NTProgressFailController = new NTProgressFailController();
    public BCIB BCIB = new BCIB();
    public BCMPriorityController BCMPriorityController = new BCMPriorityController();


    public void Init()
    {
        // The status controller is optional on the GameObject, hence the null check before its
        // Init.
        this.BuildComponentStatusControllerPre = GetComponent<BuildComponentStatusControllerPre>();

        this.BCMPriorityController.Init(this);
        if (this.BuildComponentStatusControllerPre != null)
        {
            this.BuildComponentStatusControllerPre.Init(this);
        }
        // Progress is reset to the item's build time, and the item buffer is reset to its required
        // item units.
        this.NTProgressController.ReInit(this.ItemBuildComponent.PSIBuildInfo.BuildTime);
        this.BCIB.ReInit(this.ItemBuildComponent.PSIBuildInfo.RequiredItemUnits);

        // Positions and directions are paired by index, and the loop stops at the shorter list.
        // Each offset is rotated by RotationType and then added to the base block index.
        for (int i = 0; i < TerrainBlockBuildInfo.TerrainBlocksNpcBuild.Count && i < TerrainBlockBuildInfo.TerrainDirectionNpcBuild.Count; ++i)
        {
            TerrainBlock terrainBlock = TF.GetTerrainBlockAtIndex(BuildingManager.GetRotatetTerrainBlockIndex(TerrainBlockBuildInfo.TerrainBlocksNpcBuild[i], this.RotationType) + this.TerrainBlock.TerrainBlockIndex);
            Vector3 endRotation = BuildingManager.GetRotatetTerrainBlockIndex(TerrainBlockBuildInfo.TerrainDirectionNpcBuild[i], this.RotationType);
            this.TerrainBlockBuildResultInfo.TerrainBlockNpcJobActionsBuild.Add(new TerrainBlocKNpcJobAction
            {
                TerrainBlock = terrainBlock,
                EndRotation = endRotation
            });
        }
        for (int i = 0; i < TerrainBlockBuildInfo.TerrainBlocksNpcJob.Count && i < TerrainBlockBuildInfo.TerrainDirectionNpcJob.Count; ++i)
        {
            TerrainBlock terrainBlock = TF.GetTerrainBlockAtIndex(BuildingManager.GetRotatetTerrainBlockIndex(TerrainBlockBuildInfo.TerrainBlocksNpcJob[i], this.RotationType) + this.TerrainBlock.TerrainBlockIndex);
            Vector3 endRotation = BuildingManager.GetRotatetTerrainBlockPosition(TerrainBlockBuildInfo.TerrainDirectionNpcJob[i], this.RotationType);
            this.TerrainBlockBuildResultInfo.TerrainBlockNpcJobActionsDo.Add(new TerrainBlocKNpcJobAction
            {
                TerrainBlock = terrainBlock,
                EndRotation = endRotation
            });
        }
        // Offsets that resolve to no terrain block are skipped instead of being stored as null.
        for (int i = 0; i < this.TerrainBlockBuildInfo.TerrainBlocksSpecial0.Count; ++i)
        {
            TerrainBlock terrainBlock = TF.GetTerrainBlockAtIndex(BuildingManager.GetRotatetTerrainBlockIndex(this.TerrainBlockBuildInfo.TerrainBlocksSpecial0[i], this.RotationType) + this.TerrainBlock.TerrainBlockIndex);
            if (terrainBlock == null)
            {
                continue;
            }
            this.TerrainBlockBuildResultInfo.TerrainBlocksSpecial0.Add(terrainBlock);
        }
        // The transparency controller is initialised only after the result info is filled, then
        // given the foundation check before the reset.
        BuildComponentTransparentConroller.Init(this, this.gameObject, this.TerrainBlock, true);
        this.BuildComponentTransparentConroller.SetIsFoundation(CheckIsFoundation());
        ResetTransparency();
    }
    public virtual void SetPreMaterial(AIPlayer aiPlayer)
    {
        this.BuildComponentTransparentConroller.ReInitNewMaterialsPre(aiPlayer.AIPlayerMaterialContainer.BuildComponentPreMaterialInfo.MaterialPre, aiPlayer.AIPlayerMaterialContainer.BuildComponentPreMaterialInfo.ColorMaterialPreSpecial);
    }


    public void Save(SaveBuildComponentPre save)
    {
        // Fills a record supplied by the caller; these fields mirror the ones Load restores.
        save.SaveNTIdentity = NTIdentityManager.ConvertToSaveNTIdentity(this.NTIdentity);
        save.TerrainBlockIndex = this.TerrainBlock.TerrainBlockIndex;
        save.RotationType = this.RotationType;
        save.ItemID = this.ItemBuildComponent.PSIItem.ID;
        save.SaveNTProgressController = this.NTProgressController.Save();
        save.SaveNTProgressFailController = this.NTProgressFailController.Save();
        save.SaveBCIB = this.BCIB.Save();
        save.SaveBCMPriorityController = this.BCMPriorityController.Save();
    }

    public void Load(SaveBuildComponentPre save, ItemBuildComponent itemBuildComponent)
    {
        // Load does not call Init, so the derived NPC spots and transparency are not built here.
        this.NTIdentity = NTIdentityManager.LoadNTIdentiy(save.SaveNTIdentity, this);
        this.TerrainBlock = TF.GetTerrainBlockAtIndex(save.TerrainBlockIndex);

        this.RotationType = save.RotationType;
        this.ItemBuildComponent = itemBuildComponent;
        this.NTProgressController.Load(save.SaveNTProgressController);
        this.NTProgressFailController.Load(save.SaveNTProgressFailController);
        this.BCIB.Load(save.SaveBCIB);
        this.BCMPriorityController.Load(save.SaveBCMPriorityController, this);
    }

    public void ResetFromFail()
    {
        // BCIB drops part of the delivered items according to LostItemsFactor, and both progress
        // controllers restart from zero.
        this.BCIB.ResetFromFail(ItemBuildComponent.PSIBuildFailInfo.LostItemsFactor);
        this.NTProgressController.FullReset();
        this.NTProgressFailController.FullReset();
        MainManager.MainPlayer.PlayerBuildComponentController.TryReInitBuildComponentPre(this);
    }

    /// <summary>
    /// Each target consumes from the same itemUnitNpc by ref, in list order, so later targets get
    /// only what remains. All resulting entries go out in one network message.
    /// </summary>
    public static void AddFromItemContainerCollectorMultiServer(BuildComponentsPreNpcTargets.BCMultiInfo bmi, ItemContainerCollector itemContainerCollector, ref ItemUnitResource itemUnitNpc)
    {
        NTS_BuildComponentBCIBAddItems ntsMulti = new NTS_BuildComponentBCIBAddItems();
        ntsMulti.NTS_BuildComponentBCIBAddItem = new NTS_BuildComponentBCIBAddItem[bmi.BuildComponentsPre.Count];
        for (int i = 0; i < bmi.BuildComponentsPre.Count; i++)
        {
            ntsMulti.NTS_BuildComponentBCIBAddItem[i] = bmi.BuildComponentsPre[i].AddFromItemContainerCollectorServer(itemContainerCollector, ref itemUnitNpc, bmi.SlotIndices[i]);
        }
        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentBCIBAddItemsServer(ntsMulti);
    }
    public static void AddFromItemContainerCollectorMultiClient(NTS_BuildComponentBCIBAddItems ntss)
    {
        // Entries whose identity is not found are logged and skipped, and the rest are still
        // applied.
        for(int i = 0; i < ntss.NTS_BuildComponentBCIBAddItem.Length; ++i)
        {
            BuildComponentPre bcpre = NTIdentityManager.GetObjectAs<BuildComponentPre>(ntss.NTS_BuildComponentBCIBAddItem[i].NTIdentityID);
            if (bcpre == null)
            {
                Log.Writeln(Log.NTINFO, "BCPre add item - not existing ? impossible");
            }
            else
            {
                bcpre.AddItemFromNTS(ntss.NTS_BuildComponentBCIBAddItem[i]);
            }
        }
    }
    private NTS_BuildComponentBCIBAddItem AddFromItemContainerCollectorServer(ItemContainerCollector itemContainerCollector, ref ItemUnitResource itemUnitNpc, int slotIndex)
    {
        ItemUnitResource requiredItemUnit = this.BCIB.GetRequiredItemUnit(slotIndex);
        // Takes the smaller of what the NPC carries and the slot's required count. For example,
        // carrying 5 against 3 required adds 3 and leaves the NPC with 2.
        int neededCount = (itemUnitNpc.Count <= requiredItemUnit.Count) ? itemUnitNpc.Count : requiredItemUnit.Count;
        itemUnitNpc.Count -= neededCount;
        NTS_BuildComponentBCIBAddItem nts = new NTS_BuildComponentBCIBAddItem
        {
            Type = 0,
            NTIdentityID = this.NTIdentity.ID,
            NTS_ItemUnit = NTS_ItemUnitResource.ConvertFrom(ItemUnitResource.NewItemUnitResource(itemContainerCollector.Item, neededCount, null, itemUnitNpc.Status)),
            SlotIndex = (byte)slotIndex
        };
        // Applied locally through the same method clients use, so server and clients update the
        // buffer alike.
        AddItemFromNTS(nts);
        return nts;
    }

    private void AddItemFromNTS(NTS_BuildComponentBCIBAddItem nts)
    {
        // Item progress is recalculated after every addition so readiness and the UI reflect the
        // new count.
        this.BCIB.AddCountToBuildComponentItemUseInfo(NTS_ItemUnitResource.ConvertTo(nts.NTS_ItemUnit), nts.SlotIndex);
        this.BCIB.RecalculateItemProgress();
        MainManager.MainPlayer.PlayerBuildComponentController.TryReInitBuildComponentPre(this);
    }

    public bool IsReadyForBuild()
    {
        // Ready only once BCIB reports all required items present.
        return this.BCIB.IsFull;
    }

    public virtual void DestroyBuildComponentPreBefore()
    {

    }

    public virtual void DestroyBuildComponentPre()
    {
        PlayerBuildComponentController.TryDestroyBuildComponent(this);
    }

    public ItemContainer IsBlockedByItemContainer()
    {
        // Foundations are never reported as blocked. Otherwise the block below each affected block
        // is checked, and the first item container found is returned.
        if(this.GetType() == typeof(BuildComponentPreFoundation))
        {
            return null;
        }
        foreach (TerrainBlock terrainBlock in this.TerrainBlockBuildResultInfo.TerrainBlocksAffected)
        {
            ItemContainer itemContainer = MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(TF.TerrainBlockBottomBlock(terrainBlock));
            if (itemContainer != null)
            {
                return itemContainer;
            }
        }
        return null;
    }
    public ItemContainer GetBlockedItemContainer()
    {
        if (this.GetType() == typeof(BuildComponentPreFoundation))
        {
            return null;
        }
        foreach (TerrainBlock terrainBlock in this.TerrainBlockBuildResultInfo.TerrainBlocksAffected)
        {
            ItemContainer itemContainer = MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(TF.TerrainBlockBottomBlock(terrainBlock));
            // Same scan as IsBlockedByItemContainer, but locked containers are passed over.
            if ((itemContainer != null) && (itemContainer.IsLocked() == false))
            {
                return itemContainer;
            }
        }
        return null;
    }

    public void InitBuildComponentPreAfterDict()
    {
        this.BuildComponentTransparentConroller.SetIsFoundation(this.CheckIsFoundation());
        this.ResetTransparency();
    }

    public virtual void RecreateFromRemoveTerrainBlockFurniture()
    {
        this.BuildComponentTransparentConroller.SetIsFoundation(this.CheckIsFoundation());
    }


    public override void ResetTransparency()
    {
        this.BuildComponentTransparentConroller.ResetTransparency();
    }

    public static BuildComponentPre IsHitBuildComponentPre(RaycastHit hit)
    {
        // Looks for the component on the hit collider first, then on its direct parent only.
        if (hit.collider.GetComponent<BuildComponentPre>() != null)
        {
            return hit.collider.GetComponent<BuildComponentPre>();
        }
        if ((hit.collider.transform.parent != null) && (hit.collider.transform.parent.GetComponent<BuildComponentPre>() != null))
        {
            return hit.collider.transform.parent.GetComponent<BuildComponentPre>();
        }
        return null;
    }
}
