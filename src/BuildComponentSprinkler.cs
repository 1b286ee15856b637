/// <summary>
/// Sprinkler watering the plants around it. The owner sets how long it sprinkles (SprinkleTime).
/// </summary>
public class BuildComponentSprinkler : BuildComponentConsumer
{
    public int SprinkleTime;

    public void NTStateUpdateFromNTS(NTS_StateUpdateBuildComponentSprinkler nts)
    {
        this.SprinkleTime = nts.SprinkleTime;
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }
}
