/*
 * Base power generator component. Loading and power-change events refresh the status view's
 * over-powered flag when a status view exists. Each frame, Update pushes generator state and
 * health to the view and sets production to the maximum. Init and Update are virtual so a subclass
 * can replace them.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildComponentPowerGenerator : BuildComponent
{


    public BuildComponentPowerGenerator()
    {

    }

    /// <summary>
    /// Left empty; the connectors argument is ignored.
    /// </summary>
    public virtual void InitBuildComponentPowerGenerator(List<TerrainBlockConnector> terrainBlockConnectors)
    {
        //DO NOTHING
    }

    public void LoadBuildComponentPowerGenerator(SaveBuildComponentPowerGenerator save)
    {
        if (BCM.BCMEffectStatusView != null)
        {
            BCM.BCMEffectStatusView.SetOverPowered(BCM.IsOverPowered());
        }
    }

    public SaveBuildComponentPowerGenerator Save()
    {
        return new SaveBuildComponentPowerGenerator() { };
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
    public virtual void Update()

    {
        UpdateViewPanel();
        // Sets full output every frame. A subclass that calls base.Update first can lower it
        // afterwards in the same frame.
        BCM.BCMPowerGeneratorController.SetProducingUnits(BCM.BCMPowerGeneratorController.MaxProducingUnits);

    }

    private void UpdateViewPanel()

    {
        if (BCM.BCMEffectStatusView != null)
        {

            // Health is passed as a 0–1 value alongside the generator controller.
            BCM.BCMEffectStatusView.UpdateFromPowerGenerator(BCM.BCMPowerGeneratorController, BuildComponentStatusController.GetHealthValue01());
        }
    }



}
