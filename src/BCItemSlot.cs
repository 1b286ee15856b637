/*
 * An item slot on a build component, with an anchor transform for the item's visual and an
 * optional object shown or hidden along with it.
 */
using UnityEngine;
using System;

[Serializable]
public class BCItemSlot : ItemSlot
{
    [SerializeField]
    public Transform Transform;

    [SerializeField]
    public GameObject GoReplace;

    public BuildComponent BuildComponent;

    public void Init(BuildComponent buildComponent)
    {
        this.BuildComponent = buildComponent;
        SetNull();
    }

    public override void SetVisible(bool isVisible)
    {
        base.SetVisible(isVisible);

        if (GoReplace != null)
        {
            GoReplace.gameObject.SetActive(isVisible);
        }
    }

    public void AddAndSet(ItemUnitResource itemUnit, bool isVisible)
    {
        // An empty slot takes the unit and builds its visual; otherwise only the count grows, so
        // callers must pass the same item.
        if (ItemUnit.IsNull())
        {
            this.ItemUnit = itemUnit;
            CreateItemAtParent();
            SetVisible(isVisible);
        }
        else
        {
            this.ItemUnit.Count += itemUnit.Count;
            SetVisible(isVisible);
        }
    }


    public void CreateItemAtParent()
    {
        CreateItemGoOnBuildComponent(Transform, BuildComponent);
    }

    public void RemoveAndSet(ItemUnitResource itemUnit)
    {
        // For example, 5 minus 2 leaves 3, while 5 minus 5 reaches zero and the slot is emptied.
        ItemUnit.Count -= itemUnit.Count;
        if (ItemUnit.IsZero())
        {
            SetNull();
        }
    }
}
