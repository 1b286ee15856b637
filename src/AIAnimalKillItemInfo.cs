/*
 * One possible drop: a probability of 1, an item ID of -1 when unset, and a list of counts.
 */
using System.Collections.Generic;

public class AIAnimalKillItemInfo
{
    public float Probability = 1f;
    public int ItemID = -1;
    public List<int> ItemCount = new List<int>();
}
