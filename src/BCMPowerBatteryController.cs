/// <summary>
/// Power module of a battery: how many units it holds at most and now.
/// </summary>
public class BCMPowerBatteryController
{
    public float MaxUnits;
    public float CurrentUnits;

    public void Init(PSIMBuildPowerBatteryInfo info)
    {
        this.MaxUnits = info.MaxUnits;
        this.CurrentUnits = 0f;
    }

    public float GetFillValue01()
    {
        return this.MaxUnits <= 0f ? 0f : UnityEngine.Mathf.Clamp01(this.CurrentUnits / this.MaxUnits);
    }
}
