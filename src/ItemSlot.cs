/*
 * Holds one item unit and its slot capacity, together with the scene objects that show it: the
 * spawned model or the carried creature, an optional hit listener, and a count icon on the icons
 * overview panel. Containers and build components create the representation through the two Create
 * methods, keep the icon current with UpdateUIIconItemCountPanelScript, and release everything
 * with SetNull. Count changes are not capped by MaxSlotCount.
 */
using UnityEngine;

public class ItemSlot //without limit check on destroy, would cause problems. use itemslot only as container class
{
    public ItemUnitResource ItemUnit = new ItemUnitResource();
    public GameObject ItemGo;
    public UIIconItemCountPanelScript UIIconItemCountPanelScript;
    public int MaxSlotCount;
    ItemHitListener itemHitListener;

    public void Init(ItemUnitResource itemUnit, int maxCount)
    {
        this.ItemUnit = itemUnit;
        MaxSlotCount = maxCount;
    }

    public int GetOwnerID()
    {
        return NTIdentityManager.GetOwnerIDOfObject(ItemUnit.ReferencedObject);
    }

    public virtual void SetVisible(bool isVisible)
    {
        if (itemHitListener != null)
        {
            itemHitListener.SetVisible(isVisible);
        }
        if (!ItemUnit.IsNull() && ItemUnit.IsSpecialItem() && ItemUnit.ReferencedObject is Creature)
        {
            ((Creature)ItemUnit.ReferencedObject).SetVisible(isVisible);
        }
    }

    public void CreateItemAtItemContainer(Transform parent, ItemContainer itemContainer)
    {
        if (ItemUnit.IsSpecialItem())
        {
            if (!NTSettings.IS_LOADING_STATUS_ITEMS && !NTSettings.IS_SCENE_LOADED)
            {
                return; //defer loading creatures to be later because of refreshing the move controller creature lists in scene loaded part.
            }
            // Special items spawn no model; the creature's move controller is attached to the
            // parent instead.
            var creature = (Creature)ItemUnit.ReferencedObject;
            Creature.TryGetMoveControllerOfCreature(creature).SetMoveControllerAsItem(parent, itemContainer);
        }
        else
        {
            ItemGo = UnityEngine.Object.Instantiate(ItemUnit.Item.PSIResource.PrefabItem, parent);
            // Copies the prefab's own local offset and rotation so the model sits the same way
            // under every parent.
            ItemGo.transform.localPosition = ItemUnit.Item.PSIResource.PrefabItem.transform.localPosition;
            ItemGo.transform.localRotation = ItemUnit.Item.PSIResource.PrefabItem.transform.localRotation;
            itemHitListener = ItemGo.GetComponent<ItemHitListener>();
            if (itemHitListener != null)
            {
                // Links back so that hits on the model reach the container.
                itemHitListener.LinkedItemContainer = itemContainer;
            }
        }
    }

    public void CreateItemGoOnBuildComponent(Transform parent, BuildComponent buildComponent)
    {
        if (ItemUnit.IsSpecialItem())
        {
            if (!NTSettings.IS_LOADING_STATUS_ITEMS && !NTSettings.IS_SCENE_LOADED)
            {
                return; //defer loading creatures to be later because of refreshing the move controller creature lists in scene loaded part.
            }
            var creature = (Creature)ItemUnit.ReferencedObject;
            Creature.TryGetMoveControllerOfCreature(creature).SetMoveControllerAsItem(parent, buildComponent);
        }
        else
        {
            ItemGo = UnityEngine.Object.Instantiate(ItemUnit.Item.PSIResource.PrefabItem, parent);
            ItemGo.transform.localPosition = ItemUnit.Item.PSIResource.PrefabItem.transform.localPosition;
            ItemGo.transform.localRotation = ItemUnit.Item.PSIResource.PrefabItem.transform.localRotation;
            // Unlike the container path, the listener gets no container link here.
            itemHitListener = ItemGo.GetComponent<ItemHitListener>();
        }
    }

    public void CreateUIIconItemCountPanelScript(Vector3 position)
    {
        UIIconItemCountPanelScript = MainManager.UIManager.UIIconsOverviewPanel.CreateUIIconItemCountPanelScript();
        UIIconItemCountPanelScript.LinkedItemSlot = this;
        RelinkUIIconItemCountPanelScript(position);
    }

    public void RelinkUIIconItemCountPanelScript(Vector3 position)
    {
        // The icon floats 0.15 units above the given position.
        UIIconItemCountPanelScript.LinkedPosition = position + Vector3.up * 0.15f;
    }

    public virtual void AddCount(int count)
    {
        ItemUnit.Count += count;
    }

    public int GetAddableCount()
    {
        // For example, a capacity of 10 holding 7 leaves 3; the result goes negative when AddCount
        // has pushed the count past capacity.
        return MaxSlotCount - ItemUnit.Count;
    }

    public bool IsMax()
    {
        // Uses exact equality, so a count above MaxSlotCount reports false here.
        return ItemUnit.Count == MaxSlotCount;
    }

    public bool IsZero()
    {
        // An empty unit counts as zero regardless of its stored count.
        if (ItemUnit.IsNull())
        {
            return true;
        }
        else if (ItemUnit.Count == 0)
        {
            return true;
        }
        return false;
    }

    public void UpdateUIIconItemCountPanelScript()
    {
        UIIconItemCountPanelScript.SetCount(ItemUnit.Item, ItemUnit.Count);
        UIIconItemCountPanelScript.ReInitTransportType();
    }

    public void SetNull()
    {
        ItemUnit.SetNull();
        MaxSlotCount = 0;
        if (ItemGo != null)
        {
            // Destroy is deferred to the end of the frame; the reference is cleared right after so
            // the slot reads as having no model.
            UnityEngine.Object.Destroy(ItemGo);
        }
        if (UIIconItemCountPanelScript != null)
        {
            MainManager.UIManager.UIIconsOverviewPanel.DestroyUIIconItemCountPanelScript(UIIconItemCountPanelScript);
        }
        ItemGo = null;
    }

    public bool IsNull()
    {
        return ItemUnit.IsNull();
    }
}
