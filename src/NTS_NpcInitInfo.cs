/*
 * Converts a start npc's init info into a form that can be sent and back again. ConvertFrom copies
 * each value and builds new arrays for skills, mental values and traits. ConvertTo rebuilds an
 * NpcInitInfo, turning any null array into an empty one and the trait array back into a list. The
 * clothes go through two private overloads that copy the same twenty-one fields each way, so a
 * round trip keeps every clothes value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Everything needed to create a start npc: names, age, colours, looks, clothes, gender, mental
/// values, skills and traits.
/// </summary>
public struct NTS_NpcInitInfo
{
    public String                FirstName;
    public String                LastName;
    public Single                Age;
    public Color32               ColorSkin;
    public Color32               ColorSkinDiseased;
    public Color32               ColorSkinDead;
    public Color32               ColorHeadHair;
    public Int32                 NpcHairSetID;
    public Int32                 NpcFaceSetID;
    /// <summary>
    /// Filled by the private ConvertFrom overload below, which the compiler picks because its
    /// parameter is an NpcClothesSetInitInfo.
    /// </summary>
    public NTS_NpcClothesSetInfo NTS_NpcClothesSetInitInfo;
    public Creature.GENDER       Gender;
    /// <summary>
    /// Cloned on sending, so later changes to the source npc's array do not reach the message.
    /// </summary>
    public Int32[]               MentalValues;
    public NTS_NpcSkillSetInfo[] SkillValues;
    /// <summary>
    /// Sent as an array; ConvertTo turns it back into a List&lt;int&gt;, which is empty when the
    /// array is null.
    /// </summary>
    public Int32[]               Traits;

    /// <summary>
    /// Copies an npc init info for sending. The start position is not part of it; it travels in the
    /// start info message.
    /// </summary>
    public static NTS_NpcInitInfo ConvertFrom(NpcInitInfo npcInitInfo)
    {
        // The source skill, mental value and trait collections are read without null checks, so
        // each must be set before this call.
        NTS_NpcSkillSetInfo[] skillValues = new NTS_NpcSkillSetInfo[npcInitInfo.SkillValues.Length];
        for (int i = 0; i < skillValues.Length; i++)
        {
            // Each skill is copied into a new struct with the same value, talent level and types,
            // in the same order as the source.
            skillValues[i] = new NTS_NpcSkillSetInfo
            {
                Value = npcInitInfo.SkillValues[i].Value,
                TalentLevel = npcInitInfo.SkillValues[i].TalentLevel,
                Types = npcInitInfo.SkillValues[i].Types,
            };
        }

        // Strings, numbers and colours are copied by value, so the message keeps them as they were
        // at this call.
        return new NTS_NpcInitInfo
        {
            FirstName = npcInitInfo.FirstName,
            LastName = npcInitInfo.LastName,
            Age = npcInitInfo.Age,
            ColorSkin = npcInitInfo.ColorSkin,
            ColorSkinDiseased = npcInitInfo.ColorSkinDiseased,
            ColorSkinDead = npcInitInfo.ColorSkinDead,
            ColorHeadHair = npcInitInfo.ColorHeadHair,
            NpcHairSetID = npcInitInfo.NpcHairSetID,
            NpcFaceSetID = npcInitInfo.NpcFaceSetID,
            NTS_NpcClothesSetInitInfo = ConvertFrom(npcInitInfo.NpcClothesSetInitInfo),
            Gender = npcInitInfo.Gender,
            MentalValues = (Int32[])npcInitInfo.MentalValues.Clone(),
            SkillValues = skillValues,
            Traits = npcInitInfo.Traits.ToArray(),
        };
    }

    /// <summary>
    /// Builds an npc init info from a received one.
    /// </summary>
    public static NpcInitInfo ConvertTo(NTS_NpcInitInfo nts)
    {
        // A null skill array gives zero skills. A message without skills therefore yields an empty
        // SkillValues array, not null.
        NpcSkillSetInfo[] skillValues = new NpcSkillSetInfo[nts.SkillValues == null ? 0 : nts.SkillValues.Length];
        for (int i = 0; i < skillValues.Length; i++)
        {
            // A null Types field becomes an empty byte array, so each rebuilt skill has an array
            // to read.
            skillValues[i] = new NpcSkillSetInfo
            {
                Value = nts.SkillValues[i].Value,
                TalentLevel = nts.SkillValues[i].TalentLevel,
                Types = nts.SkillValues[i].Types ?? new byte[0],
            };
        }

        // MentalValues is cloned here as well, so the received message and the new info do not
        // share the array.
        return new NpcInitInfo
        {
            FirstName = nts.FirstName,
            LastName = nts.LastName,
            Age = nts.Age,
            ColorSkin = nts.ColorSkin,
            ColorSkinDiseased = nts.ColorSkinDiseased,
            ColorSkinDead = nts.ColorSkinDead,
            ColorHeadHair = nts.ColorHeadHair,
            NpcHairSetID = nts.NpcHairSetID,
            NpcFaceSetID = nts.NpcFaceSetID,
            NpcClothesSetInitInfo = ConvertTo(nts.NTS_NpcClothesSetInitInfo),
            Gender = nts.Gender,
            MentalValues = nts.MentalValues == null ? new int[0] : (int[])nts.MentalValues.Clone(),
            SkillValues = skillValues,
            Traits = nts.Traits == null ? new List<int>() : new List<int>(nts.Traits),
        };
    }

    /// <summary>
    /// Field-by-field copy of the clothes: an item and three colours for each of the five slots,
    /// then the IsC0Out flag.
    /// </summary>
    static NTS_NpcClothesSetInfo ConvertFrom(NpcClothesSetInitInfo clothes)
    {
        return new NTS_NpcClothesSetInfo
        {
            ItemIDH = clothes.ItemIDH,
            ColorHR = clothes.ColorHR,
            ColorHG = clothes.ColorHG,
            ColorHB = clothes.ColorHB,
            ItemIDS = clothes.ItemIDS,
            ColorSR = clothes.ColorSR,
            ColorSG = clothes.ColorSG,
            ColorSB = clothes.ColorSB,
            ItemIDT = clothes.ItemIDT,
            ColorTR = clothes.ColorTR,
            ColorTG = clothes.ColorTG,
            ColorTB = clothes.ColorTB,
            ItemID0 = clothes.ItemID0,
            Color0R = clothes.Color0R,
            Color0G = clothes.Color0G,
            Color0B = clothes.Color0B,
            ItemID1 = clothes.ItemID1,
            Color1R = clothes.Color1R,
            Color1G = clothes.Color1G,
            Color1B = clothes.Color1B,
            IsC0Out = clothes.IsC0Out,
        };
    }

    /// <summary>
    /// Mirrors the copy above. A field added to only one of the two lists is lost in a round trip.
    /// </summary>
    static NpcClothesSetInitInfo ConvertTo(NTS_NpcClothesSetInfo nts)
    {
        return new NpcClothesSetInitInfo
        {
            ItemIDH = nts.ItemIDH,
            ColorHR = nts.ColorHR,
            ColorHG = nts.ColorHG,
            ColorHB = nts.ColorHB,
            ItemIDS = nts.ItemIDS,
            ColorSR = nts.ColorSR,
            ColorSG = nts.ColorSG,
            ColorSB = nts.ColorSB,
            ItemIDT = nts.ItemIDT,
            ColorTR = nts.ColorTR,
            ColorTG = nts.ColorTG,
            ColorTB = nts.ColorTB,
            ItemID0 = nts.ItemID0,
            Color0R = nts.Color0R,
            Color0G = nts.Color0G,
            Color0B = nts.Color0B,
            ItemID1 = nts.ItemID1,
            Color1R = nts.Color1R,
            Color1G = nts.Color1G,
            Color1B = nts.Color1B,
            IsC0Out = nts.IsC0Out,
        };
    }
}
