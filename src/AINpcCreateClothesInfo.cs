/*
 * Clothing setup for created NPCs. A keyed info holds weighted slots, and each slot holds option
 * groups, each made of ID and string lists with paired float lists. The KS class only carries a
 * key, which defaults to "default" like KeyThis.
 */
using System.Collections.Generic;
using UnityEngine;

public class AINpcCreateClothesInfoKS
{
    public string KeyInfo = "default";
}

public class AINpcCreateClothesInfo
{
    public string KeyThis = "default";
    public List<AINpcCreateClothesInfoSlot> AINpcCreateClothesInfoSlots = new List<AINpcCreateClothesInfoSlot>();
}

public class AINpcCreateClothesInfoSlot
{
    public class AINpcCreateClothesSlot
    {
        public List<int> IDs = new List<int>();
        public List<string> C0 = new List<string>();
        public List<string> C1 = new List<string>();
        public List<string> C2 = new List<string>();

        public List<float> IDsP = new List<float>();
        public List<float> C0P = new List<float>();
        public List<float> C1P = new List<float>();
        public List<float> C2P = new List<float>();
    }
    public float P = 1f;

    public AINpcCreateClothesSlot CSH = new AINpcCreateClothesSlot();
    public AINpcCreateClothesSlot CSS = new AINpcCreateClothesSlot();
    public AINpcCreateClothesSlot CS0 = new AINpcCreateClothesSlot();
    public AINpcCreateClothesSlot CS1 = new AINpcCreateClothesSlot();

    public float BeltOn = 1f;

    /// <summary>
    /// An extra option group kept beside the four regular ones, and it starts empty like them.
    /// </summary>
    public AINpcCreateClothesSlot CSSTraitShortSighted = new AINpcCreateClothesSlot();
}
