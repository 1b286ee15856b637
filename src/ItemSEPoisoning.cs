using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A poisoning-like status effect (poison, radiation, drugs...): its kind, how often it updates,
/// the longest recover time, its order in the UI, whether it can kill and the damage it does, the
/// immobilizing range, whether healing speeds it up, the attribute changes (kept as read from
/// json), and the moods, face, following effect and overflow effect it brings.
/// </summary>
[Serializable]
public class ItemSEPoisoning : ItemSE
{
    public enum TYPE { NULL, DEFAULT, FOOD, ALCOHOL, DRUG, RADIATION, DISEASE }

    public TYPE Type;
    public float UpdateRate = 0.1f;
    public float MaxRecoverTime;
    public float UIPriority;
    public bool IsMortal;
    public float StatusDamage;
    public float StatusDamageFactor;
    public Vector2 ImmobilizedRange;
    public bool IsReactingToHealingFactor;
    public List<ItemLoader.JsonNpcAttributeInfo> JsonNpcAttributeInfos = new List<ItemLoader.JsonNpcAttributeInfo>();
    public List<ItemSEMoodInfluenceInfo> ItemSEMoodInfluenceInfos = new List<ItemSEMoodInfluenceInfo>();
    public ItemSEFaceInfluenceInfo ItemSEFaceInfluenceInfo = new ItemSEFaceInfluenceInfo();
    public ItemSEPoisoningFollowSE ItemSEPoisoningFollowSE = new ItemSEPoisoningFollowSE();
    public ItemSEPoisoningOverFlowSE ItemSEPoisoningOverFlowSE = new ItemSEPoisoningOverFlowSE();

    /// <summary>
    /// The json key upper-cased and parsed ("radiation" gives RADIATION); unknown or missing keys
    /// give DEFAULT.
    /// </summary>
    public static TYPE GetTypeOfKey(string key)
    {
        TYPE type;
        if (!string.IsNullOrEmpty(key) && Enum.TryParse(key.Trim().ToUpperInvariant(), out type) && Enum.IsDefined(typeof(TYPE), type))
        {
            return type;
        }
        return TYPE.DEFAULT;
    }
}
