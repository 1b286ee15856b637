/*
 * A subclass of ItemAIEvent that adds no members of its own.
 */
using UnityEngine;
using UnityEngine.Networking;

public class ItemAIEventLightingStrikeBC : ItemAIEvent
{
}
