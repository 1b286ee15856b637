/*
 * Power storage component. Loading and power-change events refresh the status view's over-powered
 * flag when a status view exists. Each frame it sends the battery controller and health to that
 * view. Init does nothing and the save holds no fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildComponentPowerStorage : BuildComponent
{


    public BuildComponentPowerStorage()
    {

    }

    public void InitBuildComponentPowerStorage(List<TerrainBlockConnector> terrainBlockConnectors)
    {

    }

    public void Load(SaveBuildComponentPowerStorage save)
    {
        if (BCM.BCMEffectStatusView != null)
        {
            BCM.BCMEffectStatusView.SetOverPowered(BCM.IsOverPowered());
        }
    }

    public SaveBuildComponentPowerStorage Save()
    {
        return new SaveBuildComponentPowerStorage() { };
    }

    public override void DestroyBuildComponent(long timeStamp)
    {
        base.DestroyBuildComponent(timeStamp);

    }


    //BCM

    public override void OnBCMPowerChangeAction(long timeStamp)

    {
        if (BCM.BCMEffectStatusView != null)
        {
            BCM.BCMEffectStatusView.SetOverPowered(BCM.IsOverPowered());
        }
    }




    //MONO
    void Update()

    {

        // Server and client take separate paths, and both of them currently only refresh the view
        // panel.
        if (NTSettings.IsServer())
        {
            UpdateServer();

        }
        else
        {
            UpdateClient();
        }
    }

    private void UpdateServer()
    {
        UpdateViewPanel();
    }


    private void UpdateClient()

    {
        UpdateViewPanel();
    }


    private void UpdateViewPanel()

    {
        if (BCM.BCMEffectStatusView != null)
        {
            // Passes the battery controller and 0–1 health; skipped when there is no status view.
            BCM.BCMEffectStatusView.UpdateFromPowerBattery(BCM.BCMPowerBatteryController, BuildComponentStatusController.GetHealthValue01());
        }
    }



}
