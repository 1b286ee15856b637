using UnityEngine;

/// <summary>
/// Radio of a colony: its icon shows while a radio call can be made by its owner.
/// </summary>
public class BuildComponentRadioComponent : BuildComponent
{
    [SerializeField]
    private GameObject goIconMakeRadioCall;

    public void ReCheckIconMakeRadioCall()
    {
        if (this.goIconMakeRadioCall != null)
        {
            this.goIconMakeRadioCall.SetActive(AIRadioMessageManager.IsMakeRadioCall(this.NTIdentity.OwnerID));
        }
    }
}
