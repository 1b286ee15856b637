using UnityEngine;

/// <summary>
/// Status lamps of a power component: an overpower warning, a fill bar (output of a generator,
/// charge of a battery) and a health bar. Bars are scaled on their local x.
/// </summary>
public class BCMEffectStatusView : BCMEffectBase
{
    [SerializeField]
    private GameObject goOverPowered;
    [SerializeField]
    private Transform transformBarFill;
    [SerializeField]
    private Transform transformBarHealth;

    public bool IsOverPowered { get; private set; }
    public float FillValue01 { get; private set; }
    public float HealthValue01 { get; private set; }

    public void SetOverPowered(bool isOverPowered)
    {
        this.IsOverPowered = isOverPowered;
        if (this.goOverPowered != null)
        {
            this.goOverPowered.SetActive(isOverPowered);
        }
    }

    /// <summary>
    /// Fill shows the output against the most the generator can give.
    /// </summary>
    public void UpdateFromPowerGenerator(BCMPowerGeneratorController generator, float health01)
    {
        float fill = (generator == null || generator.MaxProducingUnits <= 0f) ? 0f : Mathf.Clamp01(generator.ProducingUnits / generator.MaxProducingUnits);
        SetBars(fill, health01);
    }

    /// <summary>
    /// Fill shows the charge of the battery.
    /// </summary>
    public void UpdateFromPowerBattery(BCMPowerBatteryController battery, float health01)
    {
        SetBars(battery == null ? 0f : battery.GetFillValue01(), health01);
    }

    private void SetBars(float fill01, float health01)
    {
        this.FillValue01 = fill01;
        this.HealthValue01 = Mathf.Clamp01(health01);
        if (this.transformBarFill != null)
        {
            Vector3 scale = this.transformBarFill.localScale;
            this.transformBarFill.localScale = new Vector3(this.FillValue01, scale.y, scale.z);
        }
        if (this.transformBarHealth != null)
        {
            Vector3 scale = this.transformBarHealth.localScale;
            this.transformBarHealth.localScale = new Vector3(this.HealthValue01, scale.y, scale.z);
        }
    }
}
