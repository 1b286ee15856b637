/*
 * Per-NPC settings: three Single stay-in-bed thresholds for injury, disease and poisoning health,
 * a radiation-medicate flag, and three medicine-level and three meal-level flags numbered 0 to 2.
 * It ends with a food-focus byte and a cannibal flag.
 */
using UnityEngine;
using System;

public struct NTS_StateUpdateNpcStatusSettings
{
    public Int32    NTIdentityIDNpc;

    public Single    StayInBedUntilInjuryHealthOver;
    public Single    StayInBedUntilDiseaseHealthOver;
    public Single    StayInBedUntilPoisoningHealthOver;

    public Boolean  IsMedicateRadiation;
    public Boolean  MedicinLevelAllowed0;
    public Boolean  MedicinLevelAllowed1;
    public Boolean  MedicinLevelAllowed2;

    public Boolean  MealLevelAllowed0;
    public Boolean  MealLevelAllowed1;
    public Boolean  MealLevelAllowed2;

    public byte     FoodFocus;
    public Boolean  FoodFocusCannibal;
}
