/*
 * Looks up which of an npc's skills and traits belong to a given job section. Both methods clear
 * and refill a shared static list and return it, so a result only holds until the next call of the
 * same method.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

//******************************************************************************************************************************
//
//  Script Info:
//  --------------
//      Globale Klasse zum erstellen, verwalten und ausführen von Npc Jobs/Aufgaben
//
//******************************************************************************************************************************

public partial class NpcJobManager : MonoBehaviour {
    ////////////////////////////////////
    //
    // Get skill for npc jobsection
    //
    private static List<NpcAttributeController.NpcSkill> npcSkillInfos = new List<NpcAttributeController.NpcSkill>();

    /// <summary>
    /// Gives at most one skill per section. COOK and CRAFT both give CRAFTING and HUNTER gives
    /// WEAPONS_RANGE, while TRANSPORTER, MACHINE_OPERATOR and NULL give an empty list.
    /// </summary>
    public static List<NpcAttributeController.NpcSkill> GetNpcSkillsForNpcJobSection(Npc npc, NpcJobManager.NPCJOB_SECTION jobSection) {
        npcSkillInfos.Clear();

        //
        // D
        //
        if (jobSection == NPCJOB_SECTION.DOCTOR)
            npcSkillInfos.Add(npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.MEDICINE]);

        //
        // F
        //
        if (jobSection == NPCJOB_SECTION.FOREST)
            npcSkillInfos.Add(npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.FORESTER]);

        //
        // M
        //
        if (jobSection == NPCJOB_SECTION.MINER)
            npcSkillInfos.Add(npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.MINER]);


        //
        // B
        //
        if (jobSection == NPCJOB_SECTION.BUILDER)
            npcSkillInfos.Add(npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.CONSTRUCTION]);


        //
        // C
        //
        if (jobSection == NPCJOB_SECTION.COOK)
            npcSkillInfos.Add(npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.CRAFTING]);

        //
        // C
        //
        if (jobSection == NPCJOB_SECTION.CRAFT)
            npcSkillInfos.Add(npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.CRAFTING]);


        //
        // P
        //
        if (jobSection == NPCJOB_SECTION.PLANTER)
            npcSkillInfos.Add(npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.FARMER]);


        //
        // S
        //
        if (jobSection == NPCJOB_SECTION.SCIENCE)
            npcSkillInfos.Add(npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.SCIENCE]);

        //
        // H
        //
        if (jobSection == NPCJOB_SECTION.HUNTER)
            npcSkillInfos.Add(npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.WEAPONS_RANGE]);


        return npcSkillInfos;
    }
    ////////////////////////////////////











    ////////////////////////////////////
    //
    // Get traits for npc jobsection
    //
    private static List<NpcTraitInfo> npcTraitInfos = new List<NpcTraitInfo>();

    /// <summary>
    /// Keeps, in the npc's own order, the traits whose BoostJobSections contains the section; an
    /// npc with no matching trait gets an empty list.
    /// </summary>
    public static List<NpcTraitInfo> GetNpcTraitsForNpcJobSection(Npc npc, NpcJobManager.NPCJOB_SECTION jobSection) {
        npcTraitInfos.Clear();

        foreach (var npcTraitInfo in npc.NpcAttributeController.NpcTraitInfos) {
            if (npcTraitInfo.BoostJobSections.Contains(jobSection)) {
                npcTraitInfos.Add(npcTraitInfo);
            }
        }

        return npcTraitInfos;
    }
    ////////////////////////////////////
}
