/*
 * Links reactor parts (reactor, cooling, console) over the network and undoes those links. A
 * client sends two component IDs. The server checks that both exist, belong to the sender and are
 * not yet linked, then stamps the game time, applies the link and forwards it. Clients apply the
 * forwarded link unchecked. Applying a link wires both connectors, syncs cooling and console
 * values, and reinitializes both parts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class BuildReactorManager
{
    public enum COMPONENT_TYPE
    {
        REACTOR = 0,
        COOLING = 1,
        CONSOLE = 2
    }

    /// <summary>
    /// Shared result buffer, cleared on each GetReactorsToConnectList call, so a returned list is
    /// valid only until the next call.
    /// </summary>
    static List<BuildComponent> reactorsToConnect = new List<BuildComponent>();


    /// <summary>
    /// Matches case-insensitively by uppercasing the key. A null key or an unknown name hits the
    /// catch and yields REACTOR, the zero value. Enum.Parse also accepts numeric text, so "2" gives
    /// CONSOLE.
    /// </summary>
    public static COMPONENT_TYPE GetComponentTypeOfKey(string key)
    {
        try
        {
            return (COMPONENT_TYPE)Enum.Parse(typeof(COMPONENT_TYPE), key.ToUpper());
        }
        catch
        {
            return default(COMPONENT_TYPE);
        }
    }

    /// <summary>
    /// Looks up each saved part by identity ID, so the parts must already be registered with
    /// NTIdentityManager.
    /// </summary>
    public static void LoadReactorComponentAfter(SaveBuildComponents save)
    {
        foreach (SaveBuildComponentReactorComponent svreactor in save.SaveBuildComponentsReactorComponent)
        {
            NTIdentityManager.GetObjectAs<BuildComponentReactorComponent>(svreactor.SaveNTIdentity.ID).LoadBuildComponentReactorComponentAfter(svreactor);
        }
    }

    /// <summary>
    /// Asks each non-null partner's connector to unlink this part; this part's own connector fields
    /// are not cleared here.
    /// </summary>
    public static void DisconnectReactorComponent(BuildComponentReactorComponent buildComponent)
    {
        if (buildComponent.ReactorComponentConnector.BuildComponentReactor != null)
        {
            buildComponent.ReactorComponentConnector.BuildComponentReactor.ReactorComponentConnector.TryUnlinkBuildComponent(buildComponent);
        }
        if (buildComponent.ReactorComponentConnector.BuildComponentConsole != null)
        {
            buildComponent.ReactorComponentConnector.BuildComponentConsole.ReactorComponentConnector.TryUnlinkBuildComponent(buildComponent);
        }
        if (buildComponent.ReactorComponentConnector.BuildComponentCooling != null)
        {
            buildComponent.ReactorComponentConnector.BuildComponentCooling.ReactorComponentConnector.TryUnlinkBuildComponent(buildComponent);
        }
    }

    /// <summary>
    /// Rejects only items that are not reactor-part items; otherwise buildValid keeps its incoming
    /// value.
    /// </summary>
    public static void CheckBuildReactorComponentValid(BuildFurnitureInfoTotal buildFurnitureInfoTotal, ref BuildModeInfoSingle buildModeInfoSingle, ref bool buildValid)
    {
        ItemBuildComponentReactorComponent ibc = buildFurnitureInfoTotal.ItemBuildComponent as ItemBuildComponentReactorComponent;
        if (ibc == null)
        {
            buildValid = false;
            return;
        }
    }

    /// <summary>
    /// Sends only the two IDs; the server adds the time stamp.
    /// </summary>
    public static void NTSendBuildComponentReactorComponentConnectClient(BuildComponent b0, BuildComponent b1)
    {
        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentReactorComponentConnectClient(new NTS_BuildComponentReactorComponentConnect()
        {
            NTIdentityIDBuildComponent0 = b0.NTIdentity.ID,
            NTIdentityIDBuildComponent1 = b1.NTIdentity.ID
        });
    }

    public static void NTBuildComponentReactorComponentConnectServer(NTS_BuildComponentReactorComponentConnect nts, int ownerID)
    {
        BuildComponentReactorComponent buildComponent0 = NTIdentityManager.GetObjectAs<BuildComponentReactorComponent>(nts.NTIdentityIDBuildComponent0);
        BuildComponentReactorComponent buildComponent1 = NTIdentityManager.GetObjectAs<BuildComponentReactorComponent>(nts.NTIdentityIDBuildComponent1);
        // Drops the request if either ID does not resolve or either part is owned by someone other
        // than ownerID.
        if (buildComponent0 == null || buildComponent1 == null || buildComponent0.NTIdentity.OwnerID != ownerID || buildComponent1.NTIdentity.OwnerID != ownerID)
        {
            return;
        }
        // A link in either direction counts, so a repeat request is neither applied nor
        // rebroadcast.
        if (IsComponentAlreadyConnected(buildComponent0, buildComponent1))
        {
            return;
        }
        // Stamped before applying, so the local cooling sync and the forwarded message use the
        // same time.
        nts.TimeStamp = NTTimeManager.NTTimeGame;
        NTBuildComponentReactorComponentConnect(nts);
        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentReactorComponentConnectServer(nts);
    }

    public static void NTBuildComponentReactorComponentConnectClient(NTS_BuildComponentReactorComponentConnect nts)
    {
        NTBuildComponentReactorComponentConnect(nts);
    }

    public static void NTBuildComponentReactorComponentConnect(NTS_BuildComponentReactorComponentConnect nts)
    {
        BuildComponentReactorComponent buildComponent0 = NTIdentityManager.GetObjectAs<BuildComponentReactorComponent>(nts.NTIdentityIDBuildComponent0);
        BuildComponentReactorComponent buildComponent1 = NTIdentityManager.GetObjectAs<BuildComponentReactorComponent>(nts.NTIdentityIDBuildComponent1);
        // Linking both connectors lets either side find the other.
        buildComponent0.ReactorComponentConnector.TryLinkBuildComponent(buildComponent1);
        buildComponent1.ReactorComponentConnector.TryLinkBuildComponent(buildComponent0);

        // Only buildComponent0's type is examined, so these syncs depend on which part is sent
        // first.
        if (buildComponent0.ItemBuildComponentReactorComponent.PSIBuildComponentReactorComponent.ComponentType == COMPONENT_TYPE.COOLING)
        {
            BuildComponentReactorComponent consoleComponent = buildComponent0.GetConsole();
            if (consoleComponent != null)
            {
                buildComponent0.SetCoolingOnOffFromExtern(consoleComponent.WantBoolConsoleCooling.CurrentValue, nts.TimeStamp);
            }
        }

        if (buildComponent0.ItemBuildComponentReactorComponent.PSIBuildComponentReactorComponent.ComponentType == COMPONENT_TYPE.CONSOLE)
        {
            BuildComponentReactorComponent reactor = buildComponent0.GetReactor();
            BuildComponentReactorComponent cooling = buildComponent0.GetCooling();
            if (reactor != null)
            {
                // Generation is 1 when the reactor core is on, else 0; alarm follows the core, and
                // cooling follows the cooling unit's power consumer.
                buildComponent0.WantIntConsoleGeneration.Init(reactor.ReactorCore.IsOn ? 1 : 0);
                buildComponent0.WantBoolConsoleAlarm.Init(reactor.ReactorCore.IsAlarmOn);
            }
            if (cooling != null)
            {
                buildComponent0.WantBoolConsoleCooling.Init(cooling.BCM.BCMPowerConsumerController.IsOnCurrent());
            }
        }

        PlayerBuildComponentController.TryReInitBuildComponent(buildComponent0);
        PlayerBuildComponentController.TryReInitBuildComponent(buildComponent1);
    }

    /// <summary>
    /// Finds unlinked reactors next to any connector block of this component, in four directions;
    /// for a reactor, the unlinked parts next to it. Each appears at most once.
    /// </summary>
    public static List<BuildComponent> GetReactorsToConnectList(BuildComponentReactorComponent buildComponent)
    {
        reactorsToConnect.Clear();
        // Fills BuildingManager's shared block lists for this footprint and rotation; they are
        // cleared at the end so later queries start empty.
        BuildingManager.FillInModifiedTerrainBlocks(buildComponent.ItemBuildComponent, buildComponent.TerrainBlock, buildComponent.RotationType);
        foreach (TerrainBlockReactorConnector tb in BuildingManager.ModifiedTerrainBlocksReactorConnector)
        {
            List<TerrainBlock> tbForDir = TF.GetTerrainBlocks4Direction(tb.TerrainBlock);
            foreach (TerrainBlock tbs in tbForDir)
            {
                BuildComponentReactorComponent bcfinfo = MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentReactorComponent>(tbs);
                if (bcfinfo == null)
                {
                    continue;
                }
                ItemBuildComponentReactorComponent ibcf = (ItemBuildComponentReactorComponent)bcfinfo.ItemBuildComponent;
                // If this component is its own reactor, reactor neighbors are skipped and other
                // parts kept. Otherwise only reactor neighbors are kept.
                if ((ibcf.PSIBuildComponentReactorComponent.ComponentType == COMPONENT_TYPE.REACTOR) == (buildComponent.GetReactor() == buildComponent))
                {
                    continue;
                }

                // A part touching several connector blocks is found repeatedly, so repeats are
                // dropped.
                if (reactorsToConnect.Contains(bcfinfo))
                {
                    continue;
                }
                if (IsComponentAlreadyConnected(buildComponent, bcfinfo))
                {
                    continue;
                }
                reactorsToConnect.Add(bcfinfo);
            }
        }
        BuildingManager.ClearModifiedTerrainBlocks();

        return reactorsToConnect;
    }

    /// <summary>
    /// Checks both connectors, so a link recorded on only one side still counts.
    /// </summary>
    public static bool IsComponentAlreadyConnected(BuildComponentReactorComponent b0, BuildComponentReactorComponent b1)
    {
        if (b0.ReactorComponentConnector.IsBuildComponentOfKindLinked(b1))
        {
            return true;
        }
        if (b1.ReactorComponentConnector.IsBuildComponentOfKindLinked(b0))
        {
            return true;
        }
        return false;
    }
}
