/*
 * Solar generator whose output is MaxProducingUnits times a factor. The factor comes from the
 * weather's light intensity and the average shadow factor of its solar panel effects, moves toward
 * its target over frames, and is raised by a lightning timer. The panel tilts toward the sun along
 * one axis, limited to ±MAX_XZ_SINGLE_ROTATION, and four stabilizers shift in proportion. InitBCMs
 * collects the panel effects and the power controller that UpdateValues uses, and both Load and
 * InitBuildComponentSolarGenerator call it first.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildComponentPowerSolarGenerator : BuildComponentPowerGenerator
{

    [SerializeField]
    public Transform TransformSolarPanelX;
    [SerializeField]
    public Transform TransformStabilizer00;
    [SerializeField]
    public Transform TransformStabilizer01;
    [SerializeField]
    public Transform TransformStabilizer02;
    [SerializeField]
    public Transform TransformStabilizer03;

    /// <summary>
    /// Filled by InitBCMs with every BCMEffectSolarPanel found in BCM.BCMEffects.
    /// </summary>
    [SerializeField]
    private List<BCMEffectSolarPanel> bcmEffectsSolarPanels = new List<BCMEffectSolarPanel>();
    [SerializeField]
    private BCMPowerGeneratorController bcmPowerGeneratorController;



    public float RotationCurrent; //towards the sun
    public float RotationWant; //towards the sun
    public float LightItensity; //from weather
    public float PanelsInShadowCurrent; //from shadow cast
    public float PanelsInShadowWant; //from shadow cast
    public float FinalFactorCurrent; //LightItensity * PanelsInShadowCurrent
    public float FinalFactorWant; //LightItensity * PanelsInShadowWant
    [SerializeField]
    public float MAX_XZ_SINGLE_ROTATION = 24;

    /// <summary>
    /// Stabilizer Y shift at full tilt.
    /// </summary>
    public static float MAX_STABILIZER_SHIFT = 0.145f;

    //Server
    [SerializeField]
    private NTTimerUpDown ntTimerUpDownLightning = new NTTimerUpDown(3, 3, NTTimerUpDown.MODE.UPDOWN1);
    [SerializeField]
    private float maxFromStrike = 0.8f;

    public BuildComponentPowerSolarGenerator()
    {

    }

    /// <summary>
    /// Restores the saved factors without calling UpdateValues, so the first Update eases from the
    /// saved values instead of snapping.
    /// </summary>
    public void Load(SaveBuildComponentSolarGenerator save)
    {
        RotationCurrent = save.RotationCurrent;
        RotationWant = save.RotationWant;

        LightItensity = save.LightItensity;

        PanelsInShadowCurrent = save.PanelsInShadowCurrent;
        PanelsInShadowWant = save.PanelsInShadowWant;

        FinalFactorCurrent = save.FinalFactorCurrent;
        FinalFactorWant = save.FinalFactorWant;

        InitBCMs();
        UpdateAnimation();

    }

    /// <summary>
    /// UpdateValues(true) snaps current values to their targets, so a new generator starts at the
    /// target output instead of easing from zero.
    /// </summary>
    public void InitBuildComponentSolarGenerator()
    {

        InitBCMs();
        UpdateRotation();
        UpdateAnimation();

        foreach (BCMEffectSolarPanel fx in bcmEffectsSolarPanels)
        {
            fx.InitFromSolarGenerator();
        }

        UpdateValues(true);
    }

    public void Save(SaveBuildComponentSolarGenerator save)

    {
        save.RotationCurrent = RotationCurrent;
        save.RotationWant = RotationWant;

        save.LightItensity = LightItensity;

        save.PanelsInShadowCurrent = PanelsInShadowCurrent;
        save.PanelsInShadowWant = PanelsInShadowWant;

        save.FinalFactorCurrent = FinalFactorCurrent;
        save.FinalFactorWant = FinalFactorWant;
    }

    private void InitBCMs()

    {

        foreach (BCMEffectBase fx in BCM.BCMEffects)
        {
            if (fx is BCMEffectSolarPanel)
            {
                bcmEffectsSolarPanels.Add((BCMEffectSolarPanel) fx);
            }
        }

        bcmPowerGeneratorController = BCM.BCMPowerGeneratorController;

    }

    //BCM

    public void UpdateBCMSolorPanels()
    {
        foreach (BCMEffectSolarPanel bcmSP in bcmEffectsSolarPanels)
        {
            bcmSP.UpdateSolarPanel();
        }
    }

    //Mono

    public override void Update()  
    {
        // base.Update sets full output; UpdateValues below overwrites it with the scaled value, so
        // this order decides the final output each frame.
        base.Update();


        UpdateRotation();
        UpdateAnimation();
        UpdateValues();

        //Server
        ntTimerUpDownLightning.UpdateASync();
    }

    public void SetLightingEnabled(float value)
    {
        // Sets the cap on the lightning contribution and switches the timer on.
        maxFromStrike = value;
        ntTimerUpDownLightning.SetOnOff(true);

    }

    private void UpdateValues(bool isInit = false)

    {
        LightItensity = MainManager.WeatherManager.SunManager.CurrentSolarGeneratorIntensity;

        //Calculate PanelsInShadow 0=>No panel in sun, 1==Every Panel in sun
        float sum = 0;
        foreach (BCMEffectSolarPanel fx in bcmEffectsSolarPanels)
        {
            sum += fx.ShadowFactor;
        }
        // Mean shadow factor: panels at 1, 1 and 0.4 give 2.4 / 3 = 0.8.
        float shadowFactorWantCombined = sum / bcmEffectsSolarPanels.Count;

        PanelsInShadowWant = shadowFactorWantCombined;


        // At init both current values snap to their targets. Otherwise Tools.NearToValueAsync
        // moves them toward the targets, with 0.002 for shadow and 0.15 for the final factor.
        PanelsInShadowCurrent = isInit ? PanelsInShadowWant : Tools.NearToValueAsync(PanelsInShadowCurrent, PanelsInShadowWant, 0.002f);

        // Built from the eased PanelsInShadowCurrent. With intensity 0.5 and shadow 0.8, the
        // target is 0.4.
        FinalFactorWant = LightItensity * PanelsInShadowCurrent;
        FinalFactorCurrent = isInit ? FinalFactorWant : Tools.NearToValueAsync(FinalFactorCurrent, FinalFactorWant, 0.15f);

        //LightningFactor
        FinalFactorCurrent = Mathf.Max(FinalFactorCurrent, ntTimerUpDownLightning.GetCurrentValue() * maxFromStrike);

        bcmPowerGeneratorController.SetProducingUnits(bcmPowerGeneratorController.MaxProducingUnits * FinalFactorCurrent);
    }

    /// <summary>
    /// Projects the direction toward the sun onto the z-y plane and measures its unsigned angle
    /// from straight up. The angle is clamped and signed by z. With z=0.5 and y=0.866, the angle is
    /// 30°, clamped to 24 with the default limit, and positive, giving +24. RotationCurrent takes
    /// the value at once, with no easing.
    /// </summary>
    private void UpdateRotation()

    {
        //Find Angle
        Vector3 lightDirectionForward = -MainManager.WeatherManager.SunManager.SunLight.transform.forward;
        Vector2 originToSolor = new Vector2(lightDirectionForward.z, lightDirectionForward.y);

        float dot = Vector2.Angle(originToSolor, Vector2.up);

        //Clamp
        dot = Mathf.Clamp(dot, 0, MAX_XZ_SINGLE_ROTATION);

        //Rotating north or south
        if (originToSolor.x < 0)
        {
            dot = -dot;
        }

        RotationWant = dot;

        RotationCurrent = RotationWant;
    }

    public void UpdateAnimation()

    {
            // Tilt as a fraction of full tilt. At 12° with a limit of 24 this is 0.5, a shift of
            // 0.0725.
            float lerpStabilizer = RotationCurrent / MAX_XZ_SINGLE_ROTATION;
            // Each 90° step of RotationType moves the tilt between the X and Z axes or flips its
            // sign, and changes which stabilizers rise and which sink.
            if (RotationType == ROATATION_TYPE.DEG_0)
            {
                TransformSolarPanelX.localRotation = Quaternion.Euler(RotationCurrent, 0, 0);
                TransformStabilizer03.localPosition = new Vector3(0, lerpStabilizer * -MAX_STABILIZER_SHIFT, 0);
                TransformStabilizer00.localPosition = new Vector3(0, lerpStabilizer * -MAX_STABILIZER_SHIFT, 0);
                TransformStabilizer01.localPosition = new Vector3(0, lerpStabilizer * MAX_STABILIZER_SHIFT, 0);
                TransformStabilizer02.localPosition = new Vector3(0, lerpStabilizer * MAX_STABILIZER_SHIFT, 0);
            }
            else if (RotationType == ROATATION_TYPE.DEG_90)
            {
                TransformSolarPanelX.localRotation = Quaternion.Euler(0, 0, RotationCurrent);
                TransformStabilizer03.localPosition = new Vector3(0, lerpStabilizer * MAX_STABILIZER_SHIFT, 0);
                TransformStabilizer00.localPosition = new Vector3(0, lerpStabilizer * -MAX_STABILIZER_SHIFT, 0);
                TransformStabilizer01.localPosition = new Vector3(0, lerpStabilizer * -MAX_STABILIZER_SHIFT, 0);
                TransformStabilizer02.localPosition = new Vector3(0, lerpStabilizer * MAX_STABILIZER_SHIFT, 0);
            }
            else if (RotationType == ROATATION_TYPE.DEG_180)
            {
                TransformSolarPanelX.localRotation = Quaternion.Euler(-RotationCurrent, 0, 0);
                TransformStabilizer03.localPosition = new Vector3(0, lerpStabilizer * MAX_STABILIZER_SHIFT, 0);
                TransformStabilizer00.localPosition = new Vector3(0, lerpStabilizer * MAX_STABILIZER_SHIFT, 0);
                TransformStabilizer01.localPosition = new Vector3(0, lerpStabilizer * -MAX_STABILIZER_SHIFT, 0);
                TransformStabilizer02.localPosition = new Vector3(0, lerpStabilizer * -MAX_STABILIZER_SHIFT, 0);
            }
            else if (RotationType == ROATATION_TYPE.DEG_270)
            {
                TransformSolarPanelX.localRotation = Quaternion.Euler(0, 0, -RotationCurrent);
                TransformStabilizer03.localPosition = new Vector3(0, lerpStabilizer * -MAX_STABILIZER_SHIFT, 0);
                TransformStabilizer00.localPosition = new Vector3(0, lerpStabilizer * MAX_STABILIZER_SHIFT, 0);
                TransformStabilizer01.localPosition = new Vector3(0, lerpStabilizer * MAX_STABILIZER_SHIFT, 0);
                TransformStabilizer02.localPosition = new Vector3(0, lerpStabilizer * -MAX_STABILIZER_SHIFT, 0);
            }
    }


}
