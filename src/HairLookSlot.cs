/*
 * Holds a hairstyle ID and hair color, each as a wanted value beside a current value, with the
 * same Init/Load/Save and want-to-current flow as the clothing slot. Gender is not saved with the
 * slot and must be passed again on Load. Gender is then used with the ID to look up the hair set.
 */
using UnityEngine;


public class HairLookSlot
{
  public Creature.GENDER Gender;

  public Tools.WantInt WantIntID = new Tools.WantInt();
  public Tools.WantColor32 WantColorHair = new Tools.WantColor32();

  public HairLookSlot()
  {
  }
  public void Init(int id, Color32 color, Creature.GENDER gender)
  {
    WantIntID.Init(id);
    WantColorHair.Init(color);
    Gender = gender;
  }

  public void Load(SaveHairLookSlot save, Creature.GENDER gender)
  {
    WantIntID.Load(save.SaveWantIntID);
    WantColorHair.Load(save.SaveWantColorHair);
    Gender = gender;
  }
  public SaveHairLookSlot Save()
  {
    return new SaveHairLookSlot()
    {
      SaveWantIntID = WantIntID.Save(),
      SaveWantColorHair = WantColorHair.Save()
    };
  }

  public void SetWantFromNTS(int id, Color32 c)
  {
    WantIntID.WantValue = id;

    WantColorHair.WantValue = c;
  }
  /// <summary>
  /// Sets the wanted values and then copies them to current, so the slot reads as unchanged
  /// afterwards.
  /// </summary>
  public void SetCurrentFromNTS(int id, Color32 c)
  {
    WantIntID.WantValue = id;

    WantColorHair.WantValue = c;

    SetWantToCurrent();
  }
  public void SetWantToCurrent()
  {
    WantIntID.SetCurrentFromWant();

    WantColorHair.SetCurrentFromWant();
  }
  public void Reset()
  {
    WantIntID.WantValue = WantIntID.CurrentValue;

    WantColorHair.Reset();
  }
  public bool IsChange()
  {
    return WantIntID.IsChange() || WantColorHair.IsChange();
  }

  /// <summary>
  /// The same ID can give a different hair set for another gender, so Gender must be set before
  /// this lookup is trusted.
  /// </summary>
  public NpcHairSet GetNpcHairSetCurrent()
  {
    return NpcCustomizationManager.GetHairSetByID(WantIntID.CurrentValue, Gender);
  }
  public NpcHairSet GetNpcHairSetWant()
  {
    return NpcCustomizationManager.GetHairSetByID(WantIntID.WantValue, Gender);
  }
}
