public static partial class AITF
{
    /// <summary>
    /// Sums the base price, the per-level skill and talent prices and each trait price rounded to
    /// two places. It then scales by 0.65 once the age value reaches 0.9, unless withOutAge is set.
    /// Two skills at level 3 with talent 1 give 80, and one trait of 15, so the total is 265+80+15
    /// = 360, or 234 when old.
    /// </summary>
    public static decimal CaluclateNpcPrice(Npc npc, bool withOutAge = false)
    {
        decimal priceEntity = NPC_PRICE_ENTITY;
        decimal priceSkills = 0;
        foreach(System.Collections.Generic.KeyValuePair<NpcAttributeManager.SKILL_TYPE, NpcAttributeController.NpcSkill> pair in npc.NpcAttributeController.SkillValues)
        {
            priceSkills += (decimal)pair.Value.Level * NPC_PRICE_PER_SKILL + (decimal)pair.Value.TalentLevel * NPC_PRICE_PER_TALENT;
        }

        decimal priceTraits = 0;

        foreach (NpcTraitInfo traitInfo in npc.NpcAttributeController.NpcTraitInfos)
        {
            priceTraits += decimal.Round((decimal)traitInfo.Price, 2);
        }

        float ageValue = npc.NpcStatusController.StatusAgeController.GetValue01(NTTimeManager.NTTimeGame);

        float priceByAge = (ageValue < 0.9f) ? 1 : 0.65f;

        decimal pricePre = priceEntity + priceSkills + priceTraits;

        if (!withOutAge) { pricePre *= decimal.Round((decimal)priceByAge, 2); }

        return pricePre;
    }

    /// <summary>
    /// False for null or for any breakdown, immobilized or dead state.
    /// </summary>
    public static bool IsNpcBuySellValid(Npc npc)
    {
        if (npc == null) { return false; }

        if (npc.NpcStatusController.IsInBreakDown()) { return false; }

        if (npc.NpcStatusController.IsImmobilized()) { return false; }

        if (npc.NpcStatusController.IsDead()) { return false; }

        return true;
    }
}
