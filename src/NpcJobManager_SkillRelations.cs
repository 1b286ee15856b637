/*
 * Computes a value between 0 and 1 for each of an npc's job sections from the skill level tied to
 * that section. Two passes over the npc's section list do this: the first stores the raw level in
 * SkillRelationValue, and the second rescales it in place.
 */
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
    // Set Skillrelations
    //
    public static void RecaluclateSkillRelationValues(Npc npc) {
        // Cleared here; the computed values are written onto each section, not into this
        // dictionary.
        skillRelations.Clear();

        //
        // Set Skillrelations
        //
        foreach (var npcJobSection in npc.NpcJobController.NpcJobSections) {
            // Reset first, so a section with no linked skill (TRANSPORTER, MACHINE_OPERATOR) keeps
            // 0 and stays 0 after rescaling. IsSkillRelationSet is reset to false as well.
            npcJobSection.SkillRelationValue = 0;
            npcJobSection.IsSkillRelationSet = false;
            

            //
            // D
            //
            if (npcJobSection.Type == NPCJOB_SECTION.DOCTOR)
                npcJobSection.SkillRelationValue = npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.MEDICINE].Level;


            //
            // F
            //
            if (npcJobSection.Type == NPCJOB_SECTION.FOREST)
                npcJobSection.SkillRelationValue = npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.FORESTER].Level;


            //
            // M
            //
            if (npcJobSection.Type == NPCJOB_SECTION.MINER)
                npcJobSection.SkillRelationValue = npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.MINER].Level;


            //
            // B
            //
            if (npcJobSection.Type == NPCJOB_SECTION.BUILDER)
                npcJobSection.SkillRelationValue = npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.CONSTRUCTION].Level;

            //
            // C
            //
            if (npcJobSection.Type == NPCJOB_SECTION.COOK)
                npcJobSection.SkillRelationValue = npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.CRAFTING].Level;
            // CRAFT reads the same CRAFTING level as COOK, so both sections always get the same
            // value.
            if (npcJobSection.Type == NPCJOB_SECTION.CRAFT)
                npcJobSection.SkillRelationValue = npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.CRAFTING].Level;

            //
            // P
            //
            if (npcJobSection.Type == NPCJOB_SECTION.PLANTER)
                npcJobSection.SkillRelationValue = npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.FARMER].Level;

            //
            // S
            //
            if (npcJobSection.Type == NPCJOB_SECTION.SCIENCE)
                npcJobSection.SkillRelationValue = npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.SCIENCE].Level;

            //
            // H
            //
            if (npcJobSection.Type == NPCJOB_SECTION.HUNTER)
                npcJobSection.SkillRelationValue = npc.NpcAttributeController.SkillValues[NpcAttributeManager.SKILL_TYPE.WEAPONS_RANGE].Level;

        }


        //
        // Calculate skillrelations
        //    minimum: 0    (5 skill points or less)
        //    maximum: 1    (15 skill points)
        //
        foreach (var npcJobSection in npc.NpcJobController.NpcJobSections) {
            // Worked values: level 3 or 5 gives 0, 8 gives (8 - 5) / 10 = 0.3, 12 gives 0.7, and
            // 15 or 20 gives 1. The field is a float, so the division does not truncate.
            if (npcJobSection.SkillRelationValue < 5)
                npcJobSection.SkillRelationValue = 0f;

            else if (npcJobSection.SkillRelationValue < 15)
                npcJobSection.SkillRelationValue = (npcJobSection.SkillRelationValue - 5)/10;

            else
                npcJobSection.SkillRelationValue = 1;
        }
    }
}
