/*
 * Holds the NPC appearance catalogs and the index arithmetic that the customization UI steps
 * through. Hair sets per gender and named colour sets live in static collections that outlive any
 * instance; loaders append to them, while faces, clothes, skin and hair colours come from
 * serialized inspector lists. Init must run once before lookups: it renders passport sprites for
 * both face sets through the shared passport camera and registers the built-in colour sets, and
 * Dictionary.Add throws on a repeated key, so a second Init in the same session fails. The FACESET
 * mapping methods then choose eye and brow textures or sprites from a face set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class NpcCustomizationManager : MonoBehaviour
{
	/// <summary>
	/// NULL is what GetFaceSetTypeOfKey returns for a key it cannot parse, and the mapping switches
	/// leave their outputs untouched for it.
	/// </summary>
	public enum FACESET{ NORMAL, ANGRY, DEAD, HURT, DISEASED, SLEEP, DRUNK, ILL, NULL }

    /// <summary>
    /// Static and never cleared here, so its entries persist across instances; both Init and
    /// LoadNpcColorSet use Add, which throws on a key that is already present.
    /// </summary>
    public static Dictionary<string, NpcColorSet> NpcColorSets = new Dictionary<string, NpcColorSet>();

    /// <summary>
    /// Looked up by list position, not by NpcHairSet.ID, so load order decides which index a hair
    /// set gets.
    /// </summary>
    public static List<NpcHairSet> NpcHairSetsMale = new List<NpcHairSet>();

    public static List<NpcHairSet> NpcHairSetsFemale = new List<NpcHairSet>();

    /// <summary>
    /// Face set ID 0; GetFaceSetByID returns it for every ID other than 1.
    /// </summary>
    [SerializeField] public NpcFaceSet NpcFaceSetM00;
    /// <summary>
    /// Face set ID 1.
    /// </summary>
    [SerializeField] public NpcFaceSet NpcFaceSetF00;

    [SerializeField] public List<NpcClothesSetColorsInfo> NpcClothesSetColorsInfos = new List<NpcClothesSetColorsInfo>();

    [SerializeField] public List<NpcClothesSet> NpcClothesSets = new List<NpcClothesSet>();
    [SerializeField] public List<NpcSkinColorSet> NpcSkinColorSets;
    [SerializeField] public List<Color32> HairColors = new List<Color32>();
    [SerializeField] public List<Color32> HairColorsDefault = new List<Color32>();
    [SerializeField] public List<Color32> ClothColors;
    [SerializeField] public List<Color32> ClothColorsChain = new List<Color32>();
    [SerializeField] public List<Color32> ClothColorsWhiteSimple = new List<Color32>();

    [SerializeField] public List<Texture2D> TexturesFaceBlood = new List<Texture2D>();

    /// <summary>
    /// Gives these two lists a non-null starting value; the other lists get theirs from field
    /// initializers.
    /// </summary>
    public NpcCustomizationManager()
    {
        NpcSkinColorSets = new List<NpcSkinColorSet>();
        ClothColors = new List<Color32>();
    }

    /// <summary>
    /// Upper-casing makes the key case-insensitive, so "angry" gives ANGRY. A null key throws
    /// inside the try and yields NULL, as does an unknown name. Enum.Parse also accepts numeric
    /// strings, so "2" gives DEAD.
    /// </summary>
    public static FACESET GetFaceSetTypeOfKey(string key)
    {
        try
        {
            return (FACESET)Enum.Parse(typeof(FACESET), key.ToUpper());
        }
        catch
        {
            return FACESET.NULL;
        }
  
    }

    /// <summary>
    /// Sprites are rendered first, then the five built-in colour sets are added; any earlier
    /// LoadNpcColorSet call that used one of these keys makes this Add throw.
    /// </summary>
    public void Init()
    {
        CreatePassPortFaceSetForNpcFaceSet(NpcFaceSetM00);
        CreatePassPortFaceSetForNpcFaceSet(NpcFaceSetF00);
        
        // The spawn set is stored under "default_hair_spawn" but keeps Key "default_hair". Each
        // set holds the same list object as the serialized field, so later edits to HairColors and
        // the rest show through the dictionary.
        NpcColorSets.Add("default_hair_spawn", new NpcColorSet {Key = "default_hair", Colors = HairColorsDefault});
        NpcColorSets.Add("default_hair", new NpcColorSet {Key = "default_hair", Colors = HairColors});
        NpcColorSets.Add("default_clothes", new NpcColorSet {Key = "default_clothes", Colors = ClothColors});
        NpcColorSets.Add("default_clothes_chain",
            new NpcColorSet {Key = "default_clothes_chain", Colors = ClothColorsChain});
        NpcColorSets.Add("default_clothes_white_simple",
            new NpcColorSet {Key = "default_clothes_white_simple", Colors = ClothColorsWhiteSimple});
    }

    public static void LoadNpcHairSetMale(NpcHairSet n)
    {
        NpcHairSetsMale.Add(n);
    }
    
    public static void LoadNpcHairSetFemale(NpcHairSet n)
    {
        NpcHairSetsFemale.Add(n);
    }

    /// <summary>
    /// The set's own Key becomes the dictionary key; a duplicate throws rather than replacing the
    /// old set.
    /// </summary>
    public static void LoadNpcColorSet(NpcColorSet n)
    {
        NpcColorSets.Add(n.Key, n);
    }


    /// <summary>
    /// id is a list position, so a value outside the list throws ArgumentOutOfRangeException. Every
    /// gender other than MALE reads the female list.
    /// </summary>
    public static NpcHairSet GetHairSetByID(int id, Creature.GENDER gender)
    {
        if (gender == Creature.GENDER.MALE)
        {
            return NpcHairSetsMale[id];
        }
        else
        {
            return NpcHairSetsFemale[id];
        }
    }
    
    /// <summary>
    /// Unknown keys fall back to "default_clothes", which exists only after Init; before that the
    /// lookup throws KeyNotFoundException.
    /// </summary>
    public static NpcColorSet GetNpcColorSetByKey(string key)
    {
        if (!NpcColorSets.ContainsKey(key)) {key = "default_clothes";}

        return NpcColorSets[key];
    }

    /// <summary>
    /// Here only FEMALE picks the female list and any other gender the male one, the reverse
    /// default of GetHairSetByID.
    /// </summary>
    public Texture2D GetNpcHairSetAtID(int index, Creature.GENDER gender)
    {
        return gender == Creature.GENDER.FEMALE ? NpcHairSetsFemale[index].TextureHair : NpcHairSetsMale[index].TextureHair;
    }

    /// <summary>
    /// Returns the stepped index without changing the caller's variable. A positive value steps
    /// forward and zero or negative steps back, wrapping at both ends: with 5 male sets, index 4
    /// and value 1 gives 0, and index 0 and value -1 gives 4.
    /// </summary>
    public int GetNextHairTextureAtIndex(int index, Creature.GENDER gender, int value)
    {
        if (gender == Creature.GENDER.MALE)
        {
            if (value > 0)
            {
                if (index >= NpcHairSetsMale.Count - 1)
                    index = 0;
                else
                    index++;
            }
            else
            {
                if (index <= 0)
                    index = NpcHairSetsMale.Count - 1;
                else
                    index--;
            }
            
            return index;
        }

        if (value > 0)
        {
            if (index >= NpcHairSetsFemale.Count - 1)
                index = 0;
            else
                index++;
        }
        else
        {
            if (index <= 0)
                index = NpcHairSetsFemale.Count - 1;
            else
                index--;
        }
            
        return index;
    }

    /// <summary>
    /// Steps index in place through HairColors with the same wrap-around rule and returns the
    /// colour now selected. With an empty list, stepping back sets index to -1 and the lookup
    /// throws.
    /// </summary>
    public Color GetNextHairColorInfoByIndex(ref int index, int value)
    {
        if (value > 0)
        {
            if (index >= HairColors.Count-1)
                index = 0;
            else
                index += 1;
        }
        else
        {
            if (index <= 0)
                index = HairColors.Count - 1;
            else
                index -= 1;
        }

        return HairColors[index];
    }

    /// <summary>
    /// Same in-place wrap-around stepping as the hair colours, over NpcSkinColorSets.
    /// </summary>
    public NpcSkinColorSet GetNextSkinColorIndex(ref int index, int value)
    {
        if (value > 0)
        {
            if (index >= NpcSkinColorSets.Count-1)
                index = 0;
            else
                index += 1;
        }
        else
        {
            if (index <= 0)
                index = NpcSkinColorSets.Count - 1;
            else
                index -= 1;
        }

        return NpcSkinColorSets[index];
    }

    /// <summary>
    /// Same wrap-around as GetNextHairTextureAtIndex, except the result is both written to index
    /// and returned; the gender only decides which list count bounds the step.
    /// </summary>
    public int GetNextHairSetIndex(ref int index, Creature.GENDER gender, int value)
    {
        if (value > 0)
        {
            if (index >= (gender == Creature.GENDER.MALE ? NpcHairSetsMale.Count : NpcHairSetsFemale.Count)-1)
                index = 0;
            else
                index += 1;
        }
        else
        {
            if (index <= 0)
                index = (gender == Creature.GENDER.MALE ? NpcHairSetsMale.Count : NpcHairSetsFemale.Count) - 1;
            else
                index -= 1;
        }

        return index;
    }

    /// <summary>
    /// Returns the first matching position, or 0 when nothing matches, so an unknown colour cannot
    /// be told apart from the first entry.
    /// </summary>
    public int GetIndexOfHairColor(Color32 color)
    {
        for (int i = 0; i < HairColors.Count;i++)
        {
            if (Tools.CompColor32(color, HairColors[i]))
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Matches against each skin set's ColorSkin; like the hair lookup, no match gives 0.
    /// </summary>
    public int GetIndexOfSkinColor(Color32 color)
    {
        for (int i = 0; i < NpcSkinColorSets.Count; i++)
        {
            if (Tools.CompColor32(color, NpcSkinColorSets[i].ColorSkin))
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Turns the face set's textures into passport sprites. Body and head renderers are hidden so
    /// only the face plane is drawn; for each texture _MainTex is set first and CreateSprite then
    /// writes the result straight into the matching sprite field through ref. Swapping the order of
    /// a pair would capture the previous texture. At the end the body and head are shown again and
    /// the face plane hidden.
    /// </summary>
    private void CreatePassPortFaceSetForNpcFaceSet(NpcFaceSet npcFaceSet)
    {
        //--> First Disable Body Model With Cloth and Head
        MainManager.PassPortImageCamera.PassPortImageModel.MeshRendererBody.enabled = false;
        MainManager.PassPortImageCamera.PassPortImageModel.MeshRendererHead.enabled = false;
        //--> Now Init The FacePlane
        MainManager.PassPortImageCamera.PassPortImageModel.MeshRendererFacePlane.enabled = true;
        //-->terxtureEmpty
        MainManager.PassPortImageCamera.PassPortImageModel.MeshRendererFacePlane.material.SetTexture("_MainTex", npcFaceSet.TextureEmpty);
        MainManager.PassPortImageCamera.CreateSprite(ref npcFaceSet.SpriteHeadFaceEmptyPassport, false);
        //-->textureEyes Normal
        MainManager.PassPortImageCamera.PassPortImageModel.MeshRendererFacePlane.material.SetTexture("_MainTex", npcFaceSet.TextureEyesNormal);
        MainManager.PassPortImageCamera.CreateSprite(ref npcFaceSet.SpriteHeadFaceEyesNormalPassport, false);
        //-->textureEyes Blink
        MainManager.PassPortImageCamera.PassPortImageModel.MeshRendererFacePlane.material.SetTexture("_MainTex", npcFaceSet.TextureEyesBlink);
        MainManager.PassPortImageCamera.CreateSprite(ref npcFaceSet.SpriteHeadFaceEyesBlinkPassport, false);
        //-->textureEyes Dead
        MainManager.PassPortImageCamera.PassPortImageModel.MeshRendererFacePlane.material.SetTexture("_MainTex", npcFaceSet.TextureEyesDead);
        MainManager.PassPortImageCamera.CreateSprite(ref npcFaceSet.SpriteHeadFaceEyesDeadPassport, false);
        //-->textureEyes Hurt
        MainManager.PassPortImageCamera.PassPortImageModel.MeshRendererFacePlane.material.SetTexture("_MainTex", npcFaceSet.TextureEyesHurt);
        MainManager.PassPortImageCamera.CreateSprite(ref npcFaceSet.SpriteHeadFaceEyesHurtPassport, false);
        //-->textureEyes Sleep
        MainManager.PassPortImageCamera.PassPortImageModel.MeshRendererFacePlane.material.SetTexture("_MainTex", npcFaceSet.TextureEyesSleep);
        MainManager.PassPortImageCamera.CreateSprite(ref npcFaceSet.SpriteHeadFaceEyesSleepPassport, false);
        //-->textureEyes Drunk
        MainManager.PassPortImageCamera.PassPortImageModel.MeshRendererFacePlane.material.SetTexture("_MainTex", npcFaceSet.TextureEyesDrunk);
        MainManager.PassPortImageCamera.CreateSprite(ref npcFaceSet.SpriteHeadFaceEyesDrunkPassport, false);
        // ------- Browes -------------------
        //-->textureBrowes Normal
        MainManager.PassPortImageCamera.PassPortImageModel.MeshRendererFacePlane.material.SetTexture("_MainTex", npcFaceSet.TextureBrowesNormal);
        MainManager.PassPortImageCamera.CreateSprite(ref npcFaceSet.SpriteHeadFaceBrowesNormalPassport, false);
        //-->textureBrowes Angry
        MainManager.PassPortImageCamera.PassPortImageModel.MeshRendererFacePlane.material.SetTexture("_MainTex", npcFaceSet.TextureBrowesAngry);
        MainManager.PassPortImageCamera.CreateSprite(ref npcFaceSet.SpriteHeadFaceBrowesAngryPassport, false);
        //-->textureBrowes Disease
        MainManager.PassPortImageCamera.PassPortImageModel.MeshRendererFacePlane.material.SetTexture("_MainTex", npcFaceSet.TextureBrowesDisease);
        MainManager.PassPortImageCamera.CreateSprite(ref npcFaceSet.SpriteHeadFaceBrowesDiseasePassport, false);
        //-->textureBrowes Drunk
        MainManager.PassPortImageCamera.PassPortImageModel.MeshRendererFacePlane.material.SetTexture("_MainTex", npcFaceSet.TextureBrowesDrunk);
        MainManager.PassPortImageCamera.CreateSprite(ref npcFaceSet.SpriteHeadFaceBrowesDrunkPassport, false);

        //--> At the End Enable Body Model With Cloth and Head
        MainManager.PassPortImageCamera.PassPortImageModel.MeshRendererBody.enabled = true;
        MainManager.PassPortImageCamera.PassPortImageModel.MeshRendererHead.enabled = true;
        //--> Disable the FacePlane
        MainManager.PassPortImageCamera.PassPortImageModel.MeshRendererFacePlane.enabled = false;
    }

    /// <summary>
    /// Face set IDs are 0 for male and 1 for female, matching GetFaceSetByID.
    /// </summary>
    public int GetFaceSetIDByGender(Creature.GENDER gender)
    {
        return gender == Creature.GENDER.FEMALE ? 1 : 0;
    }

    public NpcFaceSet GetFaceSetByID(int id)
    {
        return id == 1 ? NpcFaceSetF00 : NpcFaceSetM00;
    }

    /// <summary>
    /// Compares references, so only the exact NpcFaceSetF00 object gives 1; any other set,
    /// including a copy, gives 0.
    /// </summary>
    public int GetNpcFaceSetID(NpcFaceSet npcFaceSet)
    {
        return npcFaceSet == NpcFaceSetF00 ? 1 : 0;
    }

    //Set all those params
    public static void SetFaceTextures(FACESET faceSet, NpcFaceSet npcFaceSet, ref Texture textureEyes, ref Texture textureBrowes)
    {
        // ANGRY, DISEASED and ILL keep the normal eyes and change only the brows, while DEAD, HURT
        // and SLEEP clear the brows with TextureEmpty. For NULL both ref arguments keep whatever
        // the caller passed in.
        switch (faceSet)
        {
            case FACESET.NORMAL: textureEyes = npcFaceSet.TextureEyesNormal;
                textureBrowes = npcFaceSet.TextureBrowesNormal;break;
            case FACESET.ANGRY: textureEyes = npcFaceSet.TextureEyesNormal;
                textureBrowes = npcFaceSet.TextureBrowesAngry;break;
            case FACESET.DEAD: textureEyes = npcFaceSet.TextureEyesDead;
                textureBrowes = npcFaceSet.TextureEmpty;break;
            case FACESET.HURT: textureEyes = npcFaceSet.TextureEyesHurt;
                textureBrowes = npcFaceSet.TextureEmpty;break;
            case FACESET.SLEEP: textureEyes = npcFaceSet.TextureEyesSleep;
                textureBrowes = npcFaceSet.TextureEmpty;break;
            case FACESET.DISEASED: textureEyes = npcFaceSet.TextureEyesNormal;
                textureBrowes = npcFaceSet.TextureBrowesDisease;break;
            case FACESET.DRUNK: textureEyes = npcFaceSet.TextureEyesDrunk;
                textureBrowes = npcFaceSet.TextureBrowesDrunk;break;
            case FACESET.ILL: textureEyes = npcFaceSet.TextureEyesNormal;
                textureBrowes = npcFaceSet.TextureBrowesDisease;break;
            default:
                break;
        }
    }

    //Set all those params
    public static void SetFacePassportSprites(FACESET faceSet, NpcFaceSet npcFaceSet, ref Sprite spriteEyes, ref Sprite spriteBrowes)
    {
        // Same state mapping as SetFaceTextures, but it reads the sprites built by
        // CreatePassPortFaceSetForNpcFaceSet, so it yields null sprites if Init has not run.
        switch (faceSet)
        {
            case FACESET.NORMAL: spriteEyes = npcFaceSet.SpriteHeadFaceEyesNormalPassport;
                spriteBrowes = npcFaceSet.SpriteHeadFaceBrowesNormalPassport; break;
            case FACESET.ANGRY: spriteEyes = npcFaceSet.SpriteHeadFaceEyesNormalPassport;
                spriteBrowes = npcFaceSet.SpriteHeadFaceBrowesAngryPassport; break;
            case FACESET.DEAD: spriteEyes = npcFaceSet.SpriteHeadFaceEyesDeadPassport;
                spriteBrowes = npcFaceSet.SpriteHeadFaceEmptyPassport; break;
            case FACESET.HURT: spriteEyes = npcFaceSet.SpriteHeadFaceEyesHurtPassport;
                spriteBrowes = npcFaceSet.SpriteHeadFaceEmptyPassport; break;
            case FACESET.SLEEP: spriteEyes = npcFaceSet.SpriteHeadFaceEyesSleepPassport;
                spriteBrowes = npcFaceSet.SpriteHeadFaceEmptyPassport; break;
            case FACESET.DISEASED: spriteEyes = npcFaceSet.SpriteHeadFaceEyesNormalPassport;
                spriteBrowes = npcFaceSet.SpriteHeadFaceBrowesDiseasePassport; break;
            case FACESET.DRUNK: spriteEyes = npcFaceSet.SpriteHeadFaceEyesDrunkPassport;
                spriteBrowes = npcFaceSet.SpriteHeadFaceBrowesDrunkPassport; break;
            case FACESET.ILL: spriteEyes = npcFaceSet.SpriteHeadFaceEyesNormalPassport;
                spriteBrowes = npcFaceSet.SpriteHeadFaceBrowesDiseasePassport; break;
            default:
                break;
        }
    }

    public NpcClothesSet GetRandomNpcClothesSet()
    {
        // The int overload of Random.Range excludes its upper bound, so every index is reachable;
        // an empty list makes the lookup throw.
        return NpcClothesSets[UnityEngine.Random.Range(0, NpcClothesSets.Count)];
    }

    public NpcClothesSetColorsInfo GetRandomNpcClothesSetColorInfo()
    {
        return NpcClothesSetColorsInfos[UnityEngine.Random.Range(0, NpcClothesSetColorsInfos.Count)];
    }

    /// <summary>
    /// Steps index in place through the clothes colour entries with the same wrap-around rule as
    /// the hair and skin pickers.
    /// </summary>
    public NpcClothesSetColorsInfo GetNextClothesSetColorInfoByIndex(ref int index, int value)
    {
        if (value > 0)
        {
            if (index >= NpcClothesSetColorsInfos.Count - 1)
                index = 0;
            else
                index += 1;
        }
        else
        {
            if (index <= 0)
                index = NpcClothesSetColorsInfos.Count - 1;
            else
                index -= 1;
        }

        return NpcClothesSetColorsInfos[index];
    }
}

[Serializable] public class NpcClothesSetColorsInfo
{
    public Color ColorNormal;
    public Color ColorD00;
}

/// <summary>
/// The texture fields are assigned in the inspector; the sprite fields are filled at runtime by
/// CreatePassPortFaceSetForNpcFaceSet.
/// </summary>
[Serializable] public class NpcFaceSet
{
    //These three Textures are used from Repository
    [SerializeField] public Texture TextureEmpty;
    [SerializeField] public Texture TextureEyesNormal;
    [SerializeField] public Texture TextureEyesBlink;

    //Create a new Face with this given Repository
    [SerializeField] public Texture TextureEyesDead;
    [SerializeField] public Texture TextureEyesHurt;
    [SerializeField] public Texture TextureEyesSleep;
    [SerializeField] public Texture TextureEyesDrunk;
    [SerializeField] public Texture TextureBrowesNormal;
    [SerializeField] public Texture TextureBrowesAngry;
    [SerializeField] public Texture TextureBrowesDisease;
    [SerializeField] public Texture TextureBrowesDrunk;

    //Set during runtime
    public Sprite SpriteHeadFaceEmptyPassport;
    public Sprite SpriteHeadFaceEyesNormalPassport;
    public Sprite SpriteHeadFaceEyesBlinkPassport;
    public Sprite SpriteHeadFaceEyesDeadPassport;
    public Sprite SpriteHeadFaceEyesHurtPassport;
    public Sprite SpriteHeadFaceEyesSleepPassport;
    public Sprite SpriteHeadFaceEyesDrunkPassport;

    public Sprite SpriteHeadFaceBrowesNormalPassport;
    public Sprite SpriteHeadFaceBrowesAngryPassport;
    public Sprite SpriteHeadFaceBrowesDiseasePassport;
    public Sprite SpriteHeadFaceBrowesDrunkPassport;
}

/// <summary>
/// Stored in position-indexed lists, so ID is not what GetHairSetByID looks up.
/// </summary>
[Serializable] public class NpcHairSet
{   
    //The unique ID
    public int ID;
    //The item in items menu to load from prefab
    public string Title;

    public Sprite ItemSprite;
    public Sprite SpriteSprite;
    public Texture2D TextureSprite;

    //To display in passport image
    public Texture2D TextureHair;
}

[Serializable] public partial class NpcColorSet
{
    public string Key;
    public List<Color32> Colors;
    /// <summary>
    /// Gives a freshly built set an empty, non-null colour list; Init's object initializers replace
    /// it with the serialized list.
    /// </summary>
    public NpcColorSet()
    {
        Colors = new List<Color32>();
    }
}
