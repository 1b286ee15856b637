/*
 * A list of SE entries, where each entry has an ID that defaults to -1, a value of 0 and a
 * probability of 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class AINpcCreateSEChanceInfo
{
    public class AINpcCreateSEChance
    {
        public int SEID = -1;
        public float Value = 0f;
        public float Probability = 1f;
    }

    public List<AINpcCreateSEChance> AINpcCreateSEChances = new List<AINpcCreateSEChance>();

}
