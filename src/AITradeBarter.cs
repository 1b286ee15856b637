/*
 * Declares serializable data containers for barter offers, grouped under a string key. Each barter
 * info holds a tier limit, int-keyed actions, target-side and interactor-side item tables, and a
 * list of random item entries. The classes only carry data and define no behaviour.
 */
using System.Collections.Generic;
using UnityEngine;

public class AITradeBarter
{
    public AITradeBarter(){ }

    [System.Serializable]
    public class AITradeBarterInfoContainer
    {
        public string KeyThis;

        public List<AITradeBarterInfo> AITradeBarterInfos = new List<AITradeBarterInfo>();
    }

    [System.Serializable]
    public class AITradeBarterInfo
    {
        public int MaxTiers = 0;

        public Dictionary<int, AITradeBarterAction> AITradeBarterActions = new Dictionary<int, AITradeBarterAction>();
        /// <summary>
        /// The two item tables share one type and differ only in which side they describe, as their
        /// names state.
        /// </summary>
        public Dictionary<int, AITradeBarterItemInfo> AITradeItemBarterInfoGetTarget = new Dictionary<int, AITradeBarterItemInfo>();
        public Dictionary<int, AITradeBarterItemInfo> AITradeItemBarterInfoGetInteractor = new Dictionary<int, AITradeBarterItemInfo>();

        public List<AITradeBarterRandomItemInfo> AITradeBarterRandomItemInfos = new List<AITradeBarterRandomItemInfo>();
    }

    [System.Serializable]
    public class AITradeBarterRandomItemInfo
    {
        public int ItemID;
        public List<int> Counts;
        public List<string> AITechKeys = new List<string>();
    }

    [System.Serializable]
    public class AITradeBarterItemInfo
    {
        public int ID;
        public List<AITradeBarterItemStructX> AITradeBarterItemStructs = new List<AITradeBarterItemStructX>();
    }

    [System.Serializable]
    public class AITradeBarterItemStructX
    {
        public int ID;
        public int SkillValue;
        public float Probability;
        public float RequiredCharsim;

        /// <summary>
        /// Each struct creates its own PSIItemUnit, so instances never share one.
        /// </summary>
        public PSIItemUnit PSIItemUnit = new PSIItemUnit();
    }

    [System.Serializable]
    public class AITradeBarterAction
    {
        public int ID;
        public int IDRemove;
        public int IDAdd;
        public int ActionValue;
        /// <summary>
        /// Every new action starts with CountRange (1, 1) until serialized data replaces it.
        /// </summary>
        public Vector2Int CountRange = new Vector2Int( 1, 1 );

        public List<string> AITechKeys = new List<string>();
    }
}
