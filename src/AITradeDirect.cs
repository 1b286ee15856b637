/*
 * Declares serializable tuning records for direct trades, each identified by KeyThis, with code
 * defaults that serialized data can replace.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AITradeDirect
{
    [System.Serializable]
    public class AITradeDirectInfoContainer
    {
        public List<AITradeDirectInfo> AITradeDirectInfos = new List<AITradeDirectInfo>();
    }

    [System.Serializable]
    public class AITradeDirectInfo
    {
        /// <summary>
        /// Every new record starts with the key "default"; nothing here prevents several records
        /// sharing a key.
        /// </summary>
        public string KeyThis = "default";
        public float  StartPriceModYou = 1;
        public float  StartPriceModTrader = 0.2f;

        //Fixed trading value to negotiate
        public float StartPriceInfluenceYou = 1;
        public float StartPriceInfluenceTrader = 0.25f;

        //Crime prize
        public float CurrencyDropWhenKilled = 0.5f;
        public int MaxCurrencyWhenKilled = 20000;
        /// <summary>
        /// Starts with four factors that decrease from 1 to 0.2.
        /// </summary>
        public List<float> CurrencyCrimesFactor = new List<float>(){ 1f, 0.6f, 0.4f, 0.2f };

        public Vector3Int CurrencyCount_Start_Step_Steps = new Vector3Int(100, 10, 10);

        /// <summary>
        /// The five item lists are separate, and nothing here keeps their lengths equal.
        /// </summary>
        public List<bool> Allowed = new List<bool>();
        public List<int> ItemIDs = new List<int>();
        public List<int> MinCount = new List<int>();
        public List<int> MaxCount = new List<int>();
        public List<float> Probabilities = new List<float>();

        public bool IsGenerateColonists = false;
        public Vector2Int ColonistsCount = new Vector2Int(0, 0);
    }
}
