/// <summary>
/// Run state of a reactor's core as the console sets it: generating or not, and whether the alarm
/// sounds.
/// </summary>
public class ReactorCore
{
    public bool IsOn;
    public bool IsAlarmOn;

    public void SetState(bool isOn, bool isAlarmOn)
    {
        this.IsOn = isOn;
        this.IsAlarmOn = isAlarmOn;
    }
}
