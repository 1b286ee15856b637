/*
 * Wraps a single NTS_SEFoodControllerSyncAnimal value as its only field.
 */
using UnityEngine;

public struct NTS_SEFoodControllerSyncAnimalGroup
{
    public NTS_SEFoodControllerSyncAnimal NTS_SEFoodControllerSyncAnimal;
}
