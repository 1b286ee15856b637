using UnityEngine;

/// <summary>
/// An animal kind: animations, food on the ground, look and static position behaviour.
/// </summary>
[System.Serializable]
public class ItemAnimal : ItemCreature
{
    [SerializeField]
    public PSIAnimalAnimationInfo PSIAnimalAnimationInfo = new PSIAnimalAnimationInfo();
    [SerializeField]
    public PSIAnimalFoodInfo PSIAnimalFoodInfo = new PSIAnimalFoodInfo();
    [SerializeField]
    public PSIAnimalLookInfo PSIAnimalLookInfo = new PSIAnimalLookInfo();
    [SerializeField]
    public PSICreatureStaticPositionInfo PSICreatureStaticPositionInfo = new PSICreatureStaticPositionInfo();
}
