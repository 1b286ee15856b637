/*
 * Holds one clothing slot's item and three tint colors, each kept as a wanted value beside a
 * current value. Values come in through Init, Load or the two SetFromNTS methods. SetWantToCurrent
 * copies the wanted values into the current ones. Reset puts the wanted values back to the current
 * ones. IsChange reports whether the two differ, and Save writes out the wrapper state.
 */
using UnityEngine;

public class ClothesLookSlot
{
  public Tools.WantItem WantItemClothes = new Tools.WantItem();
  public Tools.WantColor32 WantColorR = new Tools.WantColor32();
  public Tools.WantColor32 WantColorG = new Tools.WantColor32();
  public Tools.WantColor32 WantColorB = new Tools.WantColor32();

  public ClothesLookSlot()
  {
  }

  public void Init(ItemClothes itemClothes, Color32 cr, Color32 cg, Color32 cb)
  {
    WantItemClothes.Init(itemClothes);

    WantColorR.Init(cr);
    WantColorG.Init(cg);
    WantColorB.Init(cb);
  }

  public void Load(SaveNpcClothSlot save)
  {
    WantItemClothes.Load(save.SaveWantItem);

    WantColorR.Load(save.SaveWantColorR);
    WantColorG.Load(save.SaveWantColorG);
    WantColorB.Load(save.SaveWantColorB);
  }


  public void SetWantFromNTS(int itemId, Color32 cr, Color32 cg, Color32 cb)
  {
    // An item ID of -1 means the slot is empty, so the wanted item becomes null instead of being
    // looked up.
    WantItemClothes.WantValue = itemId == -1 ? null : ItemDataBase.GetItemByID(itemId);

    WantColorR.WantValue = cr;
    WantColorG.WantValue = cg;
    WantColorB.WantValue = cb;
  }
  /// <summary>
  /// Writes the incoming values as wanted values first, then copies them to current, so afterwards
  /// wanted and current agree and IsChange returns false.
  /// </summary>
  public void SetCurrentFromNTS(int itemId, Color32 cr, Color32 cg, Color32 cb)
  {
    WantItemClothes.WantValue = itemId == -1 ? null : ItemDataBase.GetItemByID(itemId); 

    WantColorR.WantValue = cr;
    WantColorG.WantValue = cg;
    WantColorB.WantValue = cb;

    SetWantToCurrent();
  }
  public void SetWantToCurrent()
  {
    WantItemClothes.SetCurrentFromWant();

    WantColorR.SetCurrentFromWant();
    WantColorG.SetCurrentFromWant();
    WantColorB.SetCurrentFromWant();
  }
  public void Reset()
  {
    // The item is reset by copying its current value directly, while the colors use their own
    // Reset.
    WantItemClothes.WantValue = WantItemClothes.CurrentValue;

    WantColorR.Reset();
    WantColorG.Reset();
    WantColorB.Reset();
  }
  public bool IsChange()
  {
    // When neither side has an item, color differences are ignored and the slot counts as
    // unchanged.
    if (WantItemClothes.WantValue == null && WantItemClothes.CurrentValue == null)
      return false;
    return WantItemClothes.IsChange() || WantColorR.IsChange() || WantColorG.IsChange() || WantColorB.IsChange();
  }

  public SaveNpcClothSlot Save()
  {
    return new SaveNpcClothSlot()
    {
      SaveWantItem = WantItemClothes.Save(),

      SaveWantColorR = WantColorR.Save(),
      SaveWantColorG = WantColorG.Save(),
      SaveWantColorB = WantColorB.Save(),
    };
  }

  public bool IsNull()
  {
    return WantItemClothes.CurrentValue == null;
  }

  public ItemClothes ItemClothesCurrent() {
    // The cast throws InvalidCastException if the stored item is not an ItemClothes.
    return WantItemClothes.CurrentValue == null ? null : (ItemClothes)WantItemClothes.CurrentValue;
  }
  public ItemClothes ItemClothesWant() {
    return WantItemClothes.WantValue == null ? null : (ItemClothes)WantItemClothes.WantValue;
  }
}
