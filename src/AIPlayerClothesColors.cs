using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The clothes colours an AI player's npcs are dressed in, in file order.
/// </summary>
[System.Serializable]
public class AIPlayerClothesColors
{
    public List<Color> Colors = new List<Color>();
}
