using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The component on a weapon or shield model a colonist holds. NpcItemUseController spawns the
/// model, calls Init with the colonist and the item, and passes on armed, aiming, speed, ammo and
/// visibility changes. This base keeps those states and shows or hides the model; the weapon
/// controllers (bow, pistol, rocket launcher) derive from it and add their shooting on top.
/// </summary>
public class EquipmentBase : MonoBehaviour
{
    public enum EQUIPMENTTYPE { NULL, MELEE, SHIELD, BOW, CROSSBOW, PISTOL, SHOTGUN, MACHINEGUN, ROCKETLAUNCHER, FLAMETHROWER }

    /// <summary>
    /// How AI players value an equipment item when they equip their groups.
    /// </summary>
    public enum AIEQUIPMENTTYPE { NULL, MELEE, RANGE, SHIELD, AMMO }

    public Npc Npc;
    public ItemEquipment ItemEquipment;
    public EquipmentSpecial EquipmentSpecial;

    public bool IsArmed;
    public bool IsAiming;
    public bool IsVisible = true;

    /// <summary>
    /// The attribute changes of the item while it is equipped: the item's own list, so the same
    /// instances can be matched back to the item.
    /// </summary>
    public List<NpcAttributeInfo> NpcAttributeInfos
    {
        get
        {
            return ItemEquipment == null ? new List<NpcAttributeInfo>() : ItemEquipment.PSIEquipment.NpcAttributeInfos;
        }
    }

    /// <summary>
    /// The key upper-cased and parsed ("bow" gives BOW); unknown or missing keys give NULL.
    /// </summary>
    public static EQUIPMENTTYPE GetEquipmentTypeFromKey(string key)
    {
        return ParseKey(key, EQUIPMENTTYPE.NULL);
    }

    public static AIEQUIPMENTTYPE GetAIEquipmentTypeTypeByKey(string key)
    {
        return ParseKey(key, AIEQUIPMENTTYPE.NULL);
    }

    private static T ParseKey<T>(string key, T fallback) where T : struct
    {
        T value;
        if (!string.IsNullOrEmpty(key) && Enum.TryParse(key.Trim().ToUpperInvariant(), out value) && Enum.IsDefined(typeof(T), value))
        {
            return value;
        }
        return fallback;
    }

    public virtual void Init(Npc npc, ItemEquipment itemEquipment)
    {
        Npc = npc;
        ItemEquipment = itemEquipment;
        IsArmed = false;
        IsAiming = false;
        SetVisible(npc == null || npc.currentVisibility);
    }

    /// <summary>
    /// The second model of the item (e.g. the quiver), spawned in the special holder.
    /// </summary>
    public virtual void InitSpecialEquipment(EquipmentSpecial equipmentSpecial)
    {
        EquipmentSpecial = equipmentSpecial;
    }

    public virtual void SetArmed(bool isArmed)
    {
        IsArmed = isArmed;
    }

    public virtual void SetAiming(bool isAiming)
    {
        IsAiming = isAiming;
    }

    /// <summary>
    /// Prepares (or ends) an aim that starts at timeStamp; seed makes the shot spread the same on
    /// every side. The base weapon has no aim of its own and only keeps the state.
    /// </summary>
    public virtual void ReInitAiming(bool isAiming, long timeStamp, int seed)
    {
        IsAiming = isAiming;
    }

    /// <summary>
    /// Re-reads the speeds (animation, reload) after the game speed or the colonist's attributes
    /// changed. The base weapon has no timed parts.
    /// </summary>
    public virtual void SetAllSpeeds()
    {
    }

    /// <summary>
    /// The ammunition changed from unitOld to unitNew (e.g. to show the loaded arrow or rocket).
    /// The base weapon shows no ammunition.
    /// </summary>
    public virtual void EquipAmmo(ItemUnitResource unitOld, ItemUnitResource unitNew, long timeStamp)
    {
    }

    /// <summary>
    /// Turns the weapon from its holder position towards the target point, keeping its roll.
    /// </summary>
    public virtual void CalculateAngleToTarget(Vector3 position, Vector3 positionTarget, Vector3 forward)
    {
        Vector3 direction = positionTarget - position;
        if (direction.sqrMagnitude < 0.0001f)
        {
            return;
        }
        transform.rotation = Quaternion.LookRotation(direction.normalized, Vector3.up);
    }

    /// <summary>
    /// Shows or hides every renderer of the model.
    /// </summary>
    public virtual void SetVisible(bool isVisible)
    {
        IsVisible = isVisible;
        foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
        {
            renderer.enabled = isVisible;
        }
    }

    /// <summary>
    /// Removes this component only, when the item is unequipped; the model itself belongs to the
    /// holder, which destroys it.
    /// </summary>
    public virtual void DestroyEquipmentBase()
    {
        Npc = null;
        ItemEquipment = null;
        EquipmentSpecial = null;
        DestroyImmediate(this);
    }
}
