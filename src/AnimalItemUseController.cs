/*
 * Holds the item an animal is carrying: the scene object inside ItemHolder and the unit data in
 * ItemUnitTransport. Putting down clears both, but only when a unit is actually held.
 */
using UnityEngine;

public class AnimalItemUseController : MonoBehaviour
{
    public Animal Animal { get; private set; }

    public ItemHolder ItemHolderTransport;
    public ItemUnit ItemUnitTransport = default(ItemUnit);

    public void Init(Animal animal)
    {
        this.Animal = animal;
    }

    public void PickUpMultiItemContainer(ItemContainer itemContainer)
    {

    }

    public void PickUpItemUnit(ItemUnit itemUnit)
    {

    }

    public void PutDownItemContainer()
    {
        // Clear itself has no such guard; it destroys the holder's GameObject and nulls the unit
        // every time it is called.
        if (ItemUnitTransport.IsNull()) return;

        Clear();
    }

    public void Clear()
    {
        ItemHolderTransport.Destroy();
        ItemUnitTransport.SetNull();
    }

    [System.Serializable]
    public class ItemHolder
    {
        public Transform Transform;
        public GameObject GOItem;

        public void Destroy()
        {
            Object.Destroy(GOItem);
        }
    }
}
