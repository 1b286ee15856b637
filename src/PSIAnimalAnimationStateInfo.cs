using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One animator state an animal may pick while going around, with its weight and the texts shown for it.
/// </summary>
[System.Serializable]
public class PSIAnimalAnimationStateInfo
{
    public string AnimationStateName;
    public float Probability;
    public int Index;
    public List<string> LanguageKeysDoing = new List<string>();
}
