/// <summary>
/// Artillery gun: whether colonists reload it by themselves and how much ammo it is filled with at
/// most.
/// </summary>
public class BuildComponentArtillery : BuildComponent
{
    public bool IsAutoReload = true;
    public int MaxAmmoCount;

    public void NTStateUpdateFromNTS(NTS_StateUpdateBuildComponentArtillery nts)
    {
        this.IsAutoReload = nts.IsAutoReload;
        this.MaxAmmoCount = nts.MaxAmmoCount;
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }
}
