using UnityEngine;

/// <summary>
/// An object a rocket leaves where it hit (a radiation cloud): it stays there and radiates, as its
/// rocket item's radiation source says, for that source's time in game seconds.
/// </summary>
public class POProjectileStay : PoolObject
{
    public RadiationSourceInfo RadiationSourceInfo = new RadiationSourceInfo();

    private object damageDealer;
    private Item item;
    private long timeStampStart;
    private bool isRadiating;

    /// <summary>
    /// Puts it at position, turned by rotation, staying from timeStamp on.
    /// </summary>
    public void ReInit(object damageDealer, Item item, Vector3 position, Quaternion rotation, long timeStamp)
    {
        this.damageDealer = damageDealer;
        this.item = item;
        timeStampStart = timeStamp;
        transform.position = position;
        transform.rotation = rotation;
    }

    private PSIRadiationSource GetPSIRadiationSource()
    {
        ItemRocket itemRocket = item as ItemRocket;
        return itemRocket == null ? null : itemRocket.AmmoPSIRadiationSource;
    }

    /// <summary>
    /// Game ms it stays.
    /// </summary>
    private long GetDuration()
    {
        PSIRadiationSource psiRadiationSource = GetPSIRadiationSource();
        return psiRadiationSource == null ? 0 : (long)(psiRadiationSource.Time * 1000f);
    }

    private void Update()
    {
        if (!IsActive)
        {
            return;
        }
        if (NTTimeManager.NTTimeGame - timeStampStart >= GetDuration())
        {
            DeActivateObject();
        }
    }

    public override void ActivateObject()
    {
        IsActive = true;
        base.ActivateObject();
        PSIRadiationSource psiRadiationSource = GetPSIRadiationSource();
        if (psiRadiationSource != null && !isRadiating)
        {
            RadiationManager.AddRadiationSource(RadiationSourceInfo, psiRadiationSource, transform.position, null);
            isRadiating = true;
        }
    }

    public override void DeActivateObject()
    {
        IsActive = false;
        if (isRadiating)
        {
            RadiationManager.RemoveRadiationSource(RadiationSourceInfo);
            isRadiating = false;
        }
        base.DeActivateObject();
    }

    public SavePOProjectileStay Save()
    {
        return new SavePOProjectileStay
        {
            Position = transform.position,
            Rotation = transform.rotation,
            ItemID = item == null ? -1 : item.PSIItem.ID,
            DamageDealer = NTIdentityManager.GetIDOfObject(damageDealer),
            TimeStampStart = timeStampStart,
        };
    }

    /// <summary>
    /// Restores a saved one (after it was taken from the pool and activated): it radiates from its
    /// saved place for the rest of its time.
    /// </summary>
    public void Load(SavePOProjectileStay save)
    {
        if (isRadiating)
        {
            RadiationManager.RemoveRadiationSource(RadiationSourceInfo);
            isRadiating = false;
        }
        ReInit(NTIdentityManager.GetObjectAs<object>(save.DamageDealer), ItemDataBase.GetItemByID(save.ItemID), save.Position, save.Rotation, save.TimeStampStart);
        PSIRadiationSource psiRadiationSource = GetPSIRadiationSource();
        if (psiRadiationSource != null)
        {
            RadiationManager.AddRadiationSource(RadiationSourceInfo, psiRadiationSource, transform.position, null);
            isRadiating = true;
        }
    }
}
