using System;
using System.Collections.Generic;

/// <summary>
/// Weighted random picks, shared by all callers: clear it, add the candidates with their weights
/// (AddTProbability), then pick one (GetWithProbability) or let each candidate pass on its own
/// chance (GetProbabilityList). Calculate works out every candidate's real share of the total
/// (TPReal); a pick does so itself when needed. Draws use TRandom, so they follow its seeding.
/// Apart from that it splits counts of items by shares (AddItemChance, CalculateTItemChanceFor).
/// </summary>
public static class TChance
{
    /// <summary>
    /// A candidate: the object, its weight, and its share of all weights after Calculate.
    /// </summary>
    public class TChanceMember
    {
        public object ReferencedObject;
        public float TP;
        public float TPReal;
    }

    /// <summary>
    /// A share (Chance, 0..1) of an amount for an object, and the Count of items it comes to.
    /// </summary>
    public class TChanceItemChance
    {
        public object ReferencedObject;
        public float Chance;
        public int Count;
    }

    private static readonly List<TChanceMember> chanceMembers = new List<TChanceMember>();
    private static readonly List<TChanceItemChance> itemChances = new List<TChanceItemChance>();
    private static bool isCalculated;

    #region Weighted pick

    public static void Clear()
    {
        chanceMembers.Clear();
        isCalculated = false;
    }

    /// <summary>
    /// Adds a candidate with its weight; a weight of 0 or less is never picked.
    /// </summary>
    public static void AddTProbability(object referencedObject, float probability)
    {
        chanceMembers.Add(new TChanceMember { ReferencedObject = referencedObject, TP = Math.Max(0f, probability) });
        isCalculated = false;
    }

    /// <summary>
    /// Works out every candidate's share of the total weight.
    /// </summary>
    public static void Calculate()
    {
        float sum = GetWeightSum();
        for (int i = 0; i < chanceMembers.Count; i++)
        {
            chanceMembers[i].TPReal = sum > 0f ? chanceMembers[i].TP / sum : 0f;
        }
        isCalculated = true;
    }

    private static float GetWeightSum()
    {
        float sum = 0f;
        for (int i = 0; i < chanceMembers.Count; i++)
        {
            sum += chanceMembers[i].TP;
        }
        return sum;
    }

    /// <summary>
    /// True when no candidate can be picked (none added, or all weights 0).
    /// </summary>
    public static bool IsEmpty()
    {
        return GetWeightSum() <= 0f;
    }

    /// <summary>
    /// One candidate picked by weight; null when there is none.
    /// </summary>
    public static object GetWithProbability()
    {
        if (!isCalculated)
        {
            Calculate();
        }
        if (IsEmpty())
        {
            return null;
        }
        float roll = TRandom.Range(0f, 1f);
        float cumulative = 0f;
        TChanceMember last = null;
        for (int i = 0; i < chanceMembers.Count; i++)
        {
            if (chanceMembers[i].TPReal <= 0f)
            {
                continue;
            }
            cumulative += chanceMembers[i].TPReal;
            last = chanceMembers[i];
            if (roll < cumulative)
            {
                return last.ReferencedObject;
            }
        }
        return last.ReferencedObject;
    }

    /// <summary>
    /// The candidates that pass their own chance (the weight taken as a probability 0..1), in
    /// random order.
    /// </summary>
    public static List<object> GetProbabilityList()
    {
        List<object> results = new List<object>();
        for (int i = 0; i < chanceMembers.Count; i++)
        {
            if (TRandom.GetRandomCheck01(chanceMembers[i].TP))
            {
                results.Add(chanceMembers[i].ReferencedObject);
            }
        }
        TRandom.ShuffleListRandom(results);
        return results;
    }

    /// <summary>
    /// The candidates with their shares (after Calculate).
    /// </summary>
    public static List<TChanceMember> GetChanceMembers()
    {
        if (!isCalculated)
        {
            Calculate();
        }
        return new List<TChanceMember>(chanceMembers);
    }

    /// <summary>
    /// Writes every candidate with its weight and share to the log.
    /// </summary>
    public static void PrintResults()
    {
        if (!isCalculated)
        {
            Calculate();
        }
        for (int i = 0; i < chanceMembers.Count; i++)
        {
            Log.Writeln(chanceMembers[i].ReferencedObject + " | " + chanceMembers[i].TP + " | " + (chanceMembers[i].TPReal * 100f).ToString("0.##") + "%");
        }
    }

    #endregion Weighted pick

    #region Item shares

    public static void ClearItemChances()
    {
        itemChances.Clear();
    }

    /// <summary>
    /// Registers the share (0..1) of referencedObject in the amounts split later.
    /// </summary>
    public static void AddItemChance(object referencedObject, float chance)
    {
        itemChances.Add(new TChanceItemChance { ReferencedObject = referencedObject, Chance = Math.Max(0f, chance) });
    }

    /// <summary>
    /// The part of count that falls to referencedObject by its share: the whole items of it, and
    /// one more with the chance of the fraction left. Count 0 when it has no share.
    /// </summary>
    public static TChanceItemChance CalculateTItemChanceFor(object referencedObject, int count)
    {
        TChanceItemChance itemChance = null;
        for (int i = 0; i < itemChances.Count; i++)
        {
            if (Equals(itemChances[i].ReferencedObject, referencedObject))
            {
                itemChance = itemChances[i];
                break;
            }
        }
        if (itemChance == null)
        {
            return new TChanceItemChance { ReferencedObject = referencedObject, Chance = 0f, Count = 0 };
        }
        float share = count * itemChance.Chance;
        int whole = (int)Math.Floor(share);
        itemChance.Count = whole + (TRandom.GetRandomCheck01(share - whole) ? 1 : 0);
        return itemChance;
    }

    #endregion Item shares
}
