/*
 * Keeps the static state of new-game setup: a pool of candidate colonists, the starting item list
 * with its total value, starting science fields, and per-owner start data. The candidate list is
 * always rebuilt with MAX_START_NPCS_COUNT entries, and only the first START_NPC_COUNT are checked
 * and exported. Every edit to skills or items recomputes the matching running total, and most
 * edits then refresh the new-game UI panels. Portraits are rendered through one shared passport
 * camera model, which each render reconfigures in place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public static class NpcMainManager
{

  /// <summary>
  /// Start data gathered for one owner ID: position, science fields, colonists and items.
  /// </summary>
  public class ClientStartInfo {

    public Vector2Int StartPosition;
    public int OwnerID;

    public List<int> ScienceIDs = new List<int>();
    public List<NpcInitInfo> NpcInitInfos = new List<NpcInitInfo>();
    public List<ItemUnitResource> ItemUnits = new List<ItemUnitResource>();
  }
  public const int DEFAULT_COLONIST_MAX_SKILL_LEVELS = 40;

  /// <summary>
  /// Size of the candidate pool; also the upper clamp for START_NPC_COUNT.
  /// </summary>
  public static int MAX_START_NPCS_COUNT = 8;
  public static int START_NPC_COUNT = 3;
  public static List<NpcMainMenuInitInfo> NpcMainMenuInitInfos = new List<NpcMainMenuInitInfo>();
  public static List<ItemUnitResource> StartItemUnits = new List<ItemUnitResource>();
  public static List<int> StartScienceFields = new List<int>();

  public static float START_ITEMS_MAX_VALUE = 750;
  /// <summary>
  /// Starts at the default of 40 and is replaced by the scenario limit in ReInitStartColonists.
  /// </summary>
  public static int START_COLONIST_MAX_SKILL_LEVELS = NpcMainManager.DEFAULT_COLONIST_MAX_SKILL_LEVELS;

  public static float START_ITEMS_CURRENT_VALUE = 0;

  /// <summary>
  /// Entries are created on first use by any of the Add methods, so callers need no setup step.
  /// </summary>
  public static Dictionary<int, ClientStartInfo> ClientStartInfos = new Dictionary<int, ClientStartInfo>();

  public static void AddStartPositionToClientStartInfos(Vector2 startPosition, int ownerID) {

    if (!ClientStartInfos.ContainsKey(ownerID))
      ClientStartInfos.Add(ownerID, new ClientStartInfo() { OwnerID = ownerID });

    // The casts truncate toward zero, so (3.7, -1.2) is stored as (3, -1).
    ClientStartInfos[ownerID].StartPosition = new Vector2Int((int)startPosition.x, (int)startPosition.y);
  }
  public static void AddNpcInfosToClientStartInfos(int scienceFieldID, int ownerID) {

    if (!ClientStartInfos.ContainsKey(ownerID))
      ClientStartInfos.Add(ownerID, new ClientStartInfo() { OwnerID = ownerID });

    ClientStartInfos[ownerID].ScienceIDs.Add(scienceFieldID);
  }
  public static void AddNpcInfosToClientStartInfos(NpcInitInfo npcInitInfo, int ownerID) {
    if (!ClientStartInfos.ContainsKey(ownerID))
      ClientStartInfos.Add(ownerID, new ClientStartInfo() { OwnerID = ownerID });

    ClientStartInfos[ownerID].NpcInitInfos.Add(npcInitInfo);
  }
  public static void AddItemInfosToClientStartInfos(ItemUnitResource itemUnit, int ownerID) {

    if (!ClientStartInfos.ContainsKey(ownerID))
      ClientStartInfos.Add(ownerID, new ClientStartInfo() { OwnerID = ownerID });

    ClientStartInfos[ownerID].ItemUnits.Add(itemUnit);
  }
  public static void DestroyAll() {
    ClientStartInfos.Clear();
  }

  public static Vector2Int GetMainPlayerStartPosition() {
    // Throws KeyNotFoundException if no start data was added for the main owner.
    return ClientStartInfos[NTSettings.MAIN_OWNER_ID].StartPosition;
  }



  /// <summary>
  /// The order matters: the start data is cleared and the pool regenerated before the menu reads
  /// it.
  /// </summary>
  public static void ReInitNewWorld() {
    DestroyAll();

    CreateRandomStartNpcs();

    ReInitMenu();
  }

  static void CreateRandomStartNpcs() {

    // The global Random state is saved and restored around the time-seeded generation, so other
    // code using Random keeps its own sequence.
    UnityEngine.Random.State prevRandomState = UnityEngine.Random.state;

    // The cast keeps only the low 32 bits of the tick count, which still varies from run to run.
    UnityEngine.Random.InitState((int)DateTime.Now.Ticks);

    NpcMainMenuInitInfos.Clear();


    for (int i = 0; i < MAX_START_NPCS_COUNT; i++) {
      NpcMainMenuInitInfo nisNpcMainMenuInitInfo = new NpcMainMenuInitInfo();

      RandomizeNpcMainMenuInitInfo(nisNpcMainMenuInitInfo);

      NpcInitInfo nisNpcInitInfo = NpcCreator.CreateRandomNpcMainInitInfo();

      NpcMainMenuInitInfos.Add(nisNpcMainMenuInitInfo);
    }

    UnityEngine.Random.state = prevRandomState;

  }
  public static void RandomizeNpcMainMenuInitInfo(NpcMainMenuInitInfo npcMainMenuInitInfo) {
    NpcInitInfo nisNpcInitInfo = NpcCreator.CreateRandomNpcMainInitInfo();

    // Clothing IDs are resolved to items for the menu, while the T slot is always the
    // quick-resource item and not the generated one.
    npcMainMenuInitInfo.ItemClothesH = ItemDataBase.TryGetItemOfTypeWithID<ItemClothes>(nisNpcInitInfo.NpcClothesSetInitInfo.ItemIDH);
    npcMainMenuInitInfo.ItemClothesS = ItemDataBase.TryGetItemOfTypeWithID<ItemClothes>(nisNpcInitInfo.NpcClothesSetInitInfo.ItemIDS);
    npcMainMenuInitInfo.ItemClothesT = ItemDataBase.TryGetItemOfTypeWithID<ItemClothes>(NTSettings.INSTANCE.NTS_QuickResources.TSH_ID);
    npcMainMenuInitInfo.ItemClothes0 = ItemDataBase.TryGetItemOfTypeWithID<ItemClothes>(nisNpcInitInfo.NpcClothesSetInitInfo.ItemID0);
    npcMainMenuInitInfo.ItemClothes1 = ItemDataBase.TryGetItemOfTypeWithID<ItemClothes>(nisNpcInitInfo.NpcClothesSetInitInfo.ItemID1);

    npcMainMenuInitInfo.ColorIndexHair = MainManager.NpcManager.NpcCustomizationManager.GetIndexOfHairColor(nisNpcInitInfo.ColorHeadHair);
    npcMainMenuInitInfo.ColorIndexSkin = MainManager.NpcManager.NpcCustomizationManager.GetIndexOfSkinColor(nisNpcInitInfo.ColorSkin);
    npcMainMenuInitInfo.HairCutIndex = nisNpcInitInfo.NpcHairSetID;

    npcMainMenuInitInfo.NpcInitInfo = nisNpcInitInfo;

    // The init info is changed to match the forced T item, with a white tint, so the exported data
    // agrees with the portrait.
    nisNpcInitInfo.NpcClothesSetInitInfo.ItemIDT = NTSettings.INSTANCE.NTS_QuickResources.TSH_ID;
    nisNpcInitInfo.NpcClothesSetInitInfo.ColorTR = Color.white;

    // The skill total must be current before validation, and the portrait must be rendered before
    // the UI shows this candidate.
    RecheckSkillValues(npcMainMenuInitInfo);

    CreateImageFromInitInfo(npcMainMenuInitInfo);
  }
  public static void RandomizeSkills(NpcMainMenuInitInfo npcMainMenuInitInfo) {
    NpcCreator.CreateRandomNpcMainInitInfoSkills(npcMainMenuInitInfo.NpcInitInfo);

    RecheckSkillValues(npcMainMenuInitInfo);
  }

  /// <summary>
  /// Reads MAX_START_NPCS_COUNT entries, so a shorter array throws IndexOutOfRangeException. Each
  /// entry goes through the same item resolution and forced T slot as a randomized one.
  /// </summary>
  public static void LoadStartNpcs(SaveNpcInitInfo[] saveNpcInitInfos) {
    NpcMainMenuInitInfos.Clear();

    for (int i = 0; i < MAX_START_NPCS_COUNT; i++) {
      NpcMainMenuInitInfo npcMainMenuInitInfo = new NpcMainMenuInitInfo();

      NpcInitInfo nisNpcInitInfo = NpcInitInfo.Load(saveNpcInitInfos[i]);

      npcMainMenuInitInfo.ItemClothesH = ItemDataBase.TryGetItemOfTypeWithID<ItemClothes>(nisNpcInitInfo.NpcClothesSetInitInfo.ItemIDH);
      npcMainMenuInitInfo.ItemClothesS = ItemDataBase.TryGetItemOfTypeWithID<ItemClothes>(nisNpcInitInfo.NpcClothesSetInitInfo.ItemIDS);
      npcMainMenuInitInfo.ItemClothesT = ItemDataBase.TryGetItemOfTypeWithID<ItemClothes>(NTSettings.INSTANCE.NTS_QuickResources.TSH_ID);
      npcMainMenuInitInfo.ItemClothes0 = ItemDataBase.TryGetItemOfTypeWithID<ItemClothes>(nisNpcInitInfo.NpcClothesSetInitInfo.ItemID0);
      npcMainMenuInitInfo.ItemClothes1 = ItemDataBase.TryGetItemOfTypeWithID<ItemClothes>(nisNpcInitInfo.NpcClothesSetInitInfo.ItemID1);

      npcMainMenuInitInfo.ColorIndexHair = MainManager.NpcManager.NpcCustomizationManager.GetIndexOfHairColor(nisNpcInitInfo.ColorHeadHair);
      npcMainMenuInitInfo.ColorIndexSkin = MainManager.NpcManager.NpcCustomizationManager.GetIndexOfSkinColor(nisNpcInitInfo.ColorSkin);
      npcMainMenuInitInfo.HairCutIndex = nisNpcInitInfo.NpcHairSetID;

      npcMainMenuInitInfo.NpcInitInfo = nisNpcInitInfo;

      nisNpcInitInfo.NpcClothesSetInitInfo.ItemIDT = NTSettings.INSTANCE.NTS_QuickResources.TSH_ID;
      nisNpcInitInfo.NpcClothesSetInitInfo.ColorTR = Color.white;

      RecheckSkillValues(npcMainMenuInitInfo);

      CreateImageFromInitInfo(npcMainMenuInitInfo);
      NpcMainMenuInitInfos.Add(npcMainMenuInitInfo);
    }
  }

  public static void ChangeNpcSkillLevel(NpcMainMenuInitInfo npcMainMenuInitInfo, int type, int value) {

    // NpcAttributeManager computes the new raw value from the old value and the step, and the
    // level total is then rebuilt.
    npcMainMenuInitInfo.NpcInitInfo.SkillValues[type].Value = NpcAttributeManager.GetNextSkillValue(npcMainMenuInitInfo.NpcInitInfo.SkillValues[type].Value, value);

    RecheckSkillValues(npcMainMenuInitInfo);
  }
  public static void ChangeNpcSkillTalentLevel(NpcMainMenuInitInfo npcMainMenuInitInfo, int type) {
    // The talent level cycles 0 → 1 → 2 → 0. Any other value is left unchanged.
    if (npcMainMenuInitInfo.NpcInitInfo.SkillValues[type].TalentLevel == 0)
      npcMainMenuInitInfo.NpcInitInfo.SkillValues[type].TalentLevel = 1;
    else if (npcMainMenuInitInfo.NpcInitInfo.SkillValues[type].TalentLevel == 1)
      npcMainMenuInitInfo.NpcInitInfo.SkillValues[type].TalentLevel = 2;
    else if (npcMainMenuInitInfo.NpcInitInfo.SkillValues[type].TalentLevel == 2)
      npcMainMenuInitInfo.NpcInitInfo.SkillValues[type].TalentLevel = 0;

    RecheckSkillValues(npcMainMenuInitInfo);
  }
  /// <summary>
  /// The total is the sum of the skill levels plus 5 per talent level. For example, levels 3 and 2
  /// with talents 1 and 0 give 3+5+2+0 = 10.
  /// </summary>
  static void RecheckSkillValues(NpcMainMenuInitInfo npcMainMenuInitInfo) {
    npcMainMenuInitInfo.START_COLONIST_CURRENT_SKILL_LEVEL = 0;

    foreach (NpcSkillSetInfo skillValue in npcMainMenuInitInfo.NpcInitInfo.SkillValues) {
      npcMainMenuInitInfo.START_COLONIST_CURRENT_SKILL_LEVEL += NpcAttributeManager.GetSkillLevelFromValue(skillValue.Value);
      npcMainMenuInitInfo.START_COLONIST_CURRENT_SKILL_LEVEL += skillValue.TalentLevel * 5;
    }
  }

  public static bool IsStartSkillsValid(NpcMainMenuInitInfo npcMainMenuInitInfo) {
    // With the default limit of 40, a total of exactly 40 still passes.
    return npcMainMenuInitInfo.START_COLONIST_CURRENT_SKILL_LEVEL <= START_COLONIST_MAX_SKILL_LEVELS;
  }
  public static bool IsAllStartSkillsValid() {
    // Only the active colonists are checked; later candidates in the pool may exceed the limit.
    for (int i = 0; i < START_NPC_COUNT; i++) {
      if (!IsStartSkillsValid(NpcMainMenuInitInfos[i]))
        return false;
    }
    return true;
  }

  public static void ReInitMenu() {
    MainManager.UIManager.UIMainPanelScript.UINewGamePanelScript.UINewGameItemsPanelScript.ReInit();
    UpdateNpcUI();

    MainManager.UIManager.UIMainPanelScript.UINewGamePanelScript.UINewGameColonistsPanelScript.SetSelectedAtIndex(0);
  }
  public static void UpdateNpcUI() {
    MainManager.UIManager.UIMainPanelScript.UINewGamePanelScript.UINewGameColonistsPanelScript.ReInit();
    // Selects the current index again after the rebuild, so the selection survives the refresh.
    MainManager.UIManager.UIMainPanelScript.UINewGamePanelScript.UINewGameColonistsPanelScript.SetSelectedAtIndex(MainManager.UIManager.UIMainPanelScript.UINewGamePanelScript.UINewGameColonistsPanelScript.CurrentIndex);
    MainManager.UIManager.UIMainPanelScript.UINewGamePanelScript.UINewGameColonistsPanelScript.UINewGameColonistEditPanelScript.ReInit();
  }

  /// <summary>
  /// The count is taken as given here, with no clamp to 1..MAX_START_NPCS_COUNT.
  /// </summary>
  public static void ReInitStartColonists(UINewGameScenarioPanelScript.UIItemScenarioColonist u) {
    START_NPC_COUNT = u.Colonists;
    START_COLONIST_MAX_SKILL_LEVELS = u.MaxSkillLevel;

    for (int i = 0; i < MAX_START_NPCS_COUNT; i++) {
      // Candidates whose total already equals the new limit keep their skills. All others have
      // their disabled-skill list rebuilt and their skills rerolled under the new limit.
      if (NpcMainMenuInitInfos[i].START_COLONIST_CURRENT_SKILL_LEVEL != START_COLONIST_MAX_SKILL_LEVELS) {

        NpcTraitManager.CreateAllDisabledSkillsList(NpcMainMenuInitInfos[i].NpcInitInfo);

        NpcCreator.CreateRandomSkills(NpcMainMenuInitInfos[i].NpcInitInfo, 12, START_COLONIST_MAX_SKILL_LEVELS, 4, 2);
        RecheckSkillValues(NpcMainMenuInitInfos[i]);
      }
    }
    UpdateNpcUI();
  }

  public static void ReInitStartTechnologies(UINewGameScenarioPanelScript.UIItemScenarioTechnology u) {
    StartScienceFields.Clear();
    foreach (int t in u.ScienceFields)
      StartScienceFields.Add(t);
  }

  public static void ChangeCounStartAndReInit(int value) {
    START_NPC_COUNT += value;
    // For example, with 8 active, adding 1 gives 9, which is clamped back to 8; the lower bound is
    // 1.
    START_NPC_COUNT = Mathf.Clamp(START_NPC_COUNT, 1, MAX_START_NPCS_COUNT);
    UpdateNpcUI();
  }

  /// <summary>
  /// Renders both passport sprites for a candidate by setting up the shared head and body materials
  /// and the head and special items, then capturing through the passport camera.
  /// </summary>
  public static void CreateImageFromInitInfo(NpcMainMenuInitInfo npcMainMenuInitInfo) {
    Material materialHead = MainManager.PassPortImageCamera.PassPortImageModel.MaterialHead;
    Material materialBody = MainManager.PassPortImageCamera.PassPortImageModel.MaterialBody;


    materialHead.SetColor("_ColorSkin", npcMainMenuInitInfo.NpcInitInfo.ColorSkin);
    materialHead.SetTexture("_TexHair", MainManager.NpcManager.NpcCustomizationManager.GetNpcHairSetAtID(npcMainMenuInitInfo.NpcInitInfo.NpcHairSetID, npcMainMenuInitInfo.NpcInitInfo.Gender));
    materialHead.SetColor("_ColorHair", npcMainMenuInitInfo.NpcInitInfo.ColorHeadHair);

    materialBody.SetColor("_ColorSkin", npcMainMenuInitInfo.NpcInitInfo.ColorSkin);

    // An empty slot gets a fully transparent color. Its texture is not changed, so whatever was
    // bound before stays set.
    if (npcMainMenuInitInfo.ItemClothesT != null) {
      materialBody.SetTexture("_TexT", npcMainMenuInitInfo.ItemClothesT.PSIClothesGeneral.TextureBodyNormal);
      materialBody.SetColor("_ColorT", npcMainMenuInitInfo.NpcInitInfo.NpcClothesSetInitInfo.ColorTR);
    }
    else
      materialBody.SetColor("_ColorT", new Color(0, 0, 0, 0));

    if (npcMainMenuInitInfo.ItemClothes0 != null) {
      materialBody.SetTexture("_Tex0", npcMainMenuInitInfo.ItemClothes0.PSIClothesGeneral.TextureBodyNormal);
      materialBody.SetColor("_Color0R", npcMainMenuInitInfo.NpcInitInfo.NpcClothesSetInitInfo.Color0R);
      materialBody.SetColor("_Color0G", npcMainMenuInitInfo.NpcInitInfo.NpcClothesSetInitInfo.Color0G);
      materialBody.SetColor("_Color0B", npcMainMenuInitInfo.NpcInitInfo.NpcClothesSetInitInfo.Color0B);
    }
    else {
      materialBody.SetColor("_Color0R", new Color(0, 0, 0, 0));
      materialBody.SetColor("_Color0G", new Color(0, 0, 0, 0));
      materialBody.SetColor("_Color0B", new Color(0, 0, 0, 0));
    }
    if (npcMainMenuInitInfo.ItemClothes1 != null) {
      materialBody.SetTexture("_Tex1", npcMainMenuInitInfo.ItemClothes1.PSIClothesGeneral.TextureBodyNormal);
      materialBody.SetColor("_Color1R", npcMainMenuInitInfo.NpcInitInfo.NpcClothesSetInitInfo.Color1R);
      materialBody.SetColor("_Color1G", npcMainMenuInitInfo.NpcInitInfo.NpcClothesSetInitInfo.Color1G);
      materialBody.SetColor("_Color1B", npcMainMenuInitInfo.NpcInitInfo.NpcClothesSetInitInfo.Color1B);
    }
    else {
      materialBody.SetColor("_Color1R", new Color(0, 0, 0, 0));
      materialBody.SetColor("_Color1G", new Color(0, 0, 0, 0));
      materialBody.SetColor("_Color1B", new Color(0, 0, 0, 0));
    }

    materialBody.SetInt("_IsC1Out", npcMainMenuInitInfo.NpcInitInfo.NpcClothesSetInitInfo.IsC0Out ? (1) : (0));

    // The previous portrait textures are destroyed before CreateSprite replaces the sprite
    // references, so each regeneration releases them.
    if (npcMainMenuInitInfo.SpritePassportHead != null)
      UnityEngine.Object.Destroy(npcMainMenuInitInfo.SpritePassportHead.texture);
    if (npcMainMenuInitInfo.SpritePassportHeadFar != null)
      UnityEngine.Object.Destroy(npcMainMenuInitInfo.SpritePassportHeadFar.texture);



    MainManager.PassPortImageCamera.PassPortImageModel.SetHead(npcMainMenuInitInfo.ItemClothesH, npcMainMenuInitInfo.NpcInitInfo.NpcClothesSetInitInfo.ColorHR);
    MainManager.PassPortImageCamera.PassPortImageModel.SetSpecial(npcMainMenuInitInfo.ItemClothesS, npcMainMenuInitInfo.NpcInitInfo.NpcClothesSetInitInfo.ColorSR);

    MainManager.PassPortImageCamera.PassPortImageModel.MeshRendererBody.material = materialBody;
    MainManager.PassPortImageCamera.PassPortImageModel.MeshRendererHead.material = materialHead;

    MainManager.PassPortImageCamera.CreateSprite(ref npcMainMenuInitInfo.SpritePassportHead, false);
    MainManager.PassPortImageCamera.CreateSprite(ref npcMainMenuInitInfo.SpritePassportHeadFar, true);
  }
  public static void SetNewGender(NpcMainMenuInitInfo npcMainMenuInitInfo, Creature.GENDER gender) {
    npcMainMenuInitInfo.NpcInitInfo.Gender = gender;
    // Face and hair sets are chosen per gender, so the hair resets to ID 0 to pick a valid set for
    // the new gender before re-rendering.
    npcMainMenuInitInfo.NpcInitInfo.NpcFaceSetID = MainManager.NpcManager.NpcCustomizationManager.GetFaceSetIDByGender(gender);
    npcMainMenuInitInfo.HairCutIndex = 0;
    npcMainMenuInitInfo.NpcInitInfo.NpcHairSetID = 0;

    CreateImageFromInitInfo(npcMainMenuInitInfo);
  }

  public static void UpdateItemUI() {
    MainManager.UIManager.UIMainPanelScript.UINewGamePanelScript.UINewGameItemsPanelScript.ReInit();
  }

  public static void ReloadStartItems(SaveItemUnitResource[] saveItemUnits) {
    StartItemUnits.Clear();
    foreach (SaveItemUnitResource siur in saveItemUnits)
    {
        // Saved entries whose ID no longer resolves to an ItemResource are skipped rather than
        // added as null.
        ItemResource item = ItemDataBase.GetItemByID<ItemResource>(siur.ItemID);
        if (item == null)
            continue;
        StartItemUnits.Add(ItemUnitResource.NewItemUnitResource(item, siur.Count));
    }
    RecheckItemValues();
    UpdateItemUI();
  }

  public static void ReInitItemsStartValue(UINewGameScenarioPanelScript.UIItemScenarioItem u) {
    START_ITEMS_MAX_VALUE = u.MaxStartItemsValue;

    StartItemUnits.Clear();
    foreach (ItemUnitResource _unit in u.ItemUnits)
      StartItemUnits.Add(ItemUnitResource.NewItemUnitResource(ItemDataBase.GetItemByID<ItemResource>(_unit.Item.PSIItem.ID), _unit.Count));

    RecheckItemValues();
    UpdateItemUI();
  }

  public static void AddNewItemUnit() {
    StartItemUnits.Add(ItemUnitResource.NewItemUnitResource(ItemDataBase.GetItemByID<ItemResource>(1000), 1));
    RecheckItemValues();
    UpdateItemUI();
  }
  public static void DeleteStartItemAtIndex(int index) {
    // Unlike the change methods below, there is no range check here, so an index out of range
    // throws ArgumentOutOfRangeException.
    StartItemUnits.RemoveAt(index);
    RecheckItemValues();
    UpdateItemUI();
  }

  public static void ChangeStartItemCounAtIndex(int index, int count) {
    if (index < 0 || index >= StartItemUnits.Count)
      return;

    // The unit is replaced with a new one, keeping the item and taking the new count.
    StartItemUnits[index] = ItemUnitResource.NewItemUnitResource(StartItemUnits[index].Item, count);

    RecheckItemValues();
    UpdateItemUI();
  }
  public static void ChangeStartItemItemAtIndex(int index, ItemResource item) {
    if (index < 0 || index >= StartItemUnits.Count)
      return;

    StartItemUnits[index] = ItemUnitResource.NewItemUnitResource(item, StartItemUnits[index].Count);

    RecheckItemValues();
    UpdateItemUI();
  }

  static void RecheckItemValues() {
    // The total value is the sum of each item's new-game value times its count. For example, a
    // value of 10 with count 5 plus 2.5 with count 4 gives 60.
    START_ITEMS_CURRENT_VALUE = 0;

    foreach (ItemUnitResource u in StartItemUnits) {
      START_ITEMS_CURRENT_VALUE += u.Item.PSIResource.ValueNewGame * u.Count;
    }
  }

  public static bool IsStartItemsValid() {
    // With the default limit, a total of exactly 750 still passes.
    return START_ITEMS_CURRENT_VALUE <= START_ITEMS_MAX_VALUE;
  }

  public static NTS_NpcInitInfo[] GetNTS_NpcInitInfos() {
    // Only the first START_NPC_COUNT candidates are exported, in pool order.
    NTS_NpcInitInfo[] nis_NpcInitInfos = new NTS_NpcInitInfo[START_NPC_COUNT];

    for (int i = 0; i < START_NPC_COUNT; i++)
      nis_NpcInitInfos[i] = NTS_NpcInitInfo.ConvertFrom(NpcMainMenuInitInfos[i].NpcInitInfo);

    return nis_NpcInitInfos;
  }
  public static NTS_ItemUnitResource[] GetNTS_ItemUnits() {
    NTS_ItemUnitResource[] nis_ItemUnits = new NTS_ItemUnitResource[StartItemUnits.Count];

    for (int i = 0; i < StartItemUnits.Count; i++)
      nis_ItemUnits[i] = NTS_ItemUnitResource.ConvertFrom(StartItemUnits[i]);

    return nis_ItemUnits;
  }

}


/// <summary>
/// Menu-side view of one candidate colonist: the generated init info plus resolved clothing items,
/// color and haircut indices, portrait sprites and the running skill total.
/// </summary>
public class NpcMainMenuInitInfo
{
  public NpcInitInfo NpcInitInfo;

  /// <summary>
  /// These stay -1 until the candidate is filled by randomizing or loading.
  /// </summary>
  public int ColorIndexHair = -1;
  public int ColorIndexSkin = -1;
  public int HairCutIndex = -1;


  public ItemClothes ItemClothesH;
  public ItemClothes ItemClothesS;
  public ItemClothes ItemClothesT;
  public ItemClothes ItemClothes0;
  public ItemClothes ItemClothes1;

  public Sprite SpritePassportHead;
  public Sprite SpritePassportHeadFar;

  public int START_COLONIST_CURRENT_SKILL_LEVEL;
}
