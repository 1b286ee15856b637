/*
 * Holds data only, with no logic: every colour starts as white and every zone factor set as (1,
 * 0.2, 1), so any value the loader leaves unset keeps that default.
 */
using UnityEngine;

/// <summary>
/// A named set of colours one player's things are drawn with (name panels, zones, blueprints, power
/// cables, markers, animal panels...), read from the AI player file and registered in
/// AIPlayerManager.MCS under Key. The zone factors scale the zone colour for its border, fill and
/// selection.
/// </summary>
[System.Serializable]
public class AIPlayerGeneralColorContainer
{
    public string Title;

    public string Key;

    public Color ColorStartPosition = Color.white;

    public Color ColorNamePanels = Color.white;

    public Color ColorWatchPanels = Color.white;

    public Color ColorItemZone = Color.white;

    public Color ColorPlantZone = Color.white;

    public Color ColorTradeZone = Color.white;

    public Color ColorTerrainJobMineBlock = Color.white;

    public Color ColorTerrainJobDestroyBC = Color.white;

    public Color ColorBluePrint = Color.white;

    public Color ColorPowerCableBluePrint = Color.white;

    /// <summary>
    /// The cable has one colour per state named in the field: without power, with power, and a
    /// switch turned on or off; the caller picks the one that applies.
    /// </summary>
    public Color ColorPowerCableNoPower = Color.white;

    public Color ColorPowerCablePower = Color.white;

    public Color ColorPowerCableSwitchOn = Color.white;

    public Color ColorPowerCableSwitchOff = Color.white;

    public Color ColorPowerConnectorGenerator = Color.white;

    public Color ColorPowerConnectorStorage = Color.white;

    public Color ColorPowerConnectorConsumer = Color.white;

    public Color ColorPowerConnectorPre = Color.white;

    public Color ColorPowerConnectorLightingProtector = Color.white;

    public Color ColorSpeedPanel = Color.white;

    public Color ColorMenuNamePanels = Color.white;

    public Color ColorEventSlotPanelFO = Color.white;

    /// <summary>
    /// The LP and sprinkler colours each come as a set of three named Pre, Valid and Invalid, and
    /// the three sets start out identical (white).
    /// </summary>
    public Color ColorLPPre = Color.white;

    public Color ColorLPValid = Color.white;

    public Color ColorLPInvalid = Color.white;

    public Color ColorSprinklerPre = Color.white;

    public Color ColorSprinklerValid = Color.white;

    public Color ColorSprinklerInvalid = Color.white;

    public Color ColorMPControlValid = Color.white;

    public Color ColorBuildComponentIconPanel = Color.white;

    public Color ColorText = Color.white;

    public Color ColorAnimalPanelHealthBar = Color.white;

    public Color ColorAnimalPanelHealthBarHurt = Color.white;

    public Color ColorAnimalPanelHealthBarWarning = Color.white;

    public Color ColorAnimalPanelAttackIcon = Color.white;

    public Color ColorAnimalPanelWarningIcon = Color.white;

    public Color ColorAnimalPanelJobIcon = Color.white;

    /// <summary>
    /// Each factor set is one Vector3 for the three uses. With the default (1, 0.2, 1), the second
    /// use gets the zone colour scaled by 0.2, so a channel of 1 becomes 0.2, while the other two
    /// keep it at full strength. The plant and trade zones start with the same factors.
    /// </summary>
    public Vector3 ItemZoneFactors = new Vector3(1f, 0.2f, 1f);

    public Vector3 PlantZoneFactors = new Vector3(1f, 0.2f, 1f);

    public Vector3 TradeZoneFactors = new Vector3(1f, 0.2f, 1f);
}
