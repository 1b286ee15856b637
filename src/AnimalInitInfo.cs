/*
 * Holds serialized starting values for an animal: first name, age and gender.
 */
using UnityEngine;

public class AnimalInitInfo
{
    [SerializeField]
    public string FirstName;
    [SerializeField]
    public float Age;
    [SerializeField]
    public Creature.GENDER Gender;

    public AnimalInitInfo()
    {

    }

}
