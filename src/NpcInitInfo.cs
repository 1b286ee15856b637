/*
 * Stores an NPC's starting appearance, identity, mental values, skills and traits as
 * Unity-serialized fields, and converts them to and from a SaveNpcInitInfo record. Save and Load
 * copy the data field by field. MentalValues is cloned in both directions, but the Traits list and
 * each skill's Types array are assigned by reference, so the save record and the live object share
 * them. NpcSkillSetInfo carries one skill's value, talent level and type bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable()]
public partial class NpcInitInfo
{
    [SerializeField]
    public Color ColorSkin;
    [SerializeField]
    public Color ColorSkinDiseased;
    [SerializeField]
    public Color ColorSkinDead;
    [SerializeField]
    public Color ColorHeadHair;

    [SerializeField]
    public int NpcHairSetID;
    [SerializeField]
    public int NpcFaceSetID;

    [SerializeField]
    public string FirstName;
    [SerializeField]
    public string LastName;
    [SerializeField]
    public float Age;
    [SerializeField]
    public Creature.GENDER Gender;

    /// <summary>
    /// These default to empty rather than null, so Save can read SkillValues.Length and clone
    /// MentalValues on an instance whose fields were never assigned.
    /// </summary>
    [SerializeField]
    public int[] MentalValues = new int[0];

    [SerializeField]
    public NpcSkillSetInfo[] SkillValues = new NpcSkillSetInfo[0];

    [SerializeField]
    public List<int> Traits = new List<int>();

    public NpcInitInfo()
    {

    }

    public SaveNpcInitInfo Save()
    {
        SaveNpcInitInfo save = new SaveNpcInitInfo()
        {
            StartPosition = this.StartPosition,
            ColorSkin = this.ColorSkin,
            ColorSkinDiseased = this.ColorSkinDiseased,
            ColorSkinDead = this.ColorSkinDead,
            ColorHeadHair = this.ColorHeadHair,
            NpcHairSetID = this.NpcHairSetID,
            NpcFaceSetID = this.NpcFaceSetID,
            SaveNpcClothesSetInitInfo = this.NpcClothesSetInitInfo.Save(),
            FirstName = this.FirstName,
            LastName = this.LastName,
            Age = this.Age,
            Gender = this.Gender,
            MentalValues = (int[])this.MentalValues.Clone(),
            SSkillValues = new SaveNpcSkillSetInfo[this.SkillValues.Length],
            Traits = this.Traits
        };

        // Skills
        for (int i = 0; i < this.SkillValues.Length; i++)
        {
            // Each skill is copied into a new SaveNpcSkillSetInfo, while its Types array reference
            // is passed on rather than duplicated.
            save.SSkillValues[i] = new SaveNpcSkillSetInfo()
            {
                Value = this.SkillValues[i].Value,
                TalentLevel = this.SkillValues[i].TalentLevel,
                Types = this.SkillValues[i].Types
            };
        }

        return save;
    }
    public static NpcInitInfo Load(SaveNpcInitInfo save)
    {
        // global:: names the NpcClothesSetInitInfo type explicitly, because a member of this class
        // carries the same name.
        NpcInitInfo NpcInitInfo = new NpcInitInfo
        {
            StartPosition = save.StartPosition,
            ColorSkin = save.ColorSkin,
            ColorSkinDiseased = save.ColorSkinDiseased,
            ColorSkinDead = save.ColorSkinDead,
            ColorHeadHair = save.ColorHeadHair,
            NpcHairSetID = save.NpcHairSetID,
            NpcFaceSetID = save.NpcFaceSetID,
            NpcClothesSetInitInfo = global::NpcClothesSetInitInfo.Load(save.SaveNpcClothesSetInitInfo),
            FirstName = save.FirstName,
            LastName = save.LastName,
            Age = save.Age,
            Gender = save.Gender,
            MentalValues = (int[])save.MentalValues.Clone(),
            SkillValues = new NpcSkillSetInfo[save.SSkillValues.Length],
            Traits = save.Traits
        };

        // Pads Traits to at least three entries with -1: a save holding [4] loads as [4, -1, -1],
        // and longer lists are left as they are. Traits is the save's own list object, so the save
        // record gets the same padding.
        while (NpcInitInfo.Traits.Count < 3)
        {
            NpcInitInfo.Traits.Add(-1);
        }

        // Skills
        for (int i = 0; i < NpcInitInfo.SkillValues.Length; i++)
        {
            // A null entry in the save array becomes a zeroed skill with an empty Types array, the
            // same state SetNull produces.
            if (save.SSkillValues[i] != null)
            {
                NpcInitInfo.SkillValues[i] = new NpcSkillSetInfo()
                {
                    Value = save.SSkillValues[i].Value,
                    TalentLevel = save.SSkillValues[i].TalentLevel,
                    Types = save.SSkillValues[i].Types
                };
            }
            else // In case missing from save / default
            {
                NpcInitInfo.SkillValues[i] = new NpcSkillSetInfo()
                {
                    Value = 0,
                    TalentLevel = 0,
                    Types = new byte[0]
                };
            }
        }

        return NpcInitInfo;
    }
}

/// <summary>
/// Because this is a struct, copies of a skill are independent, except that they share the Types
/// array.
/// </summary>
[System.Serializable()]
public struct NpcSkillSetInfo
{
    public int Value;
    public byte TalentLevel;
    public byte[] Types;
    /// <summary>
    /// Resets the skill to zero value, zero talent and an empty Types array. Called on a copy held
    /// in a local variable, it changes only that copy.
    /// </summary>
    public void SetNull()
    {
        this.Value = 0;
        this.TalentLevel = 0;
        this.Types = new byte[0];
    }
}
