/*
 * Describes a creature kind as a serializable resource item, splitting its data into separate info
 * blocks, each given a default instance so a new object starts with all of them.
 */
using UnityEngine;

/// <summary>
/// A creature kind (colonist or animal). As a resource it is the creature's body when carried.
/// </summary>
[System.Serializable]
public class ItemCreature : ItemResource
{
    [SerializeField]
    public PSICreatureGenralInfo PSICreatureGenralInfo = new PSICreatureGenralInfo();
    [SerializeField]
    public PSICreatureLookInfo PSICreatureLookInfo = new PSICreatureLookInfo();
    [SerializeField]
    public PSICreatureLockInfo PSICreatureLockInfo = new PSICreatureLockInfo();
    [SerializeField]
    public PSICreatureMoveInfo PSICreatureMoveInfo = new PSICreatureMoveInfo();
    [SerializeField]
    public PSICreatureStatusInfo PSICreatureStatusInfo = new PSICreatureStatusInfo();
    [SerializeField]
    public PSICreatureCombatInfo PSICreatureCombatInfo = new PSICreatureCombatInfo();
    [SerializeField]
    public PSICreatureSpawnInfo PSICreatureSpawnInfo = new PSICreatureSpawnInfo();
    [SerializeField]
    public PSICreatureGroupInfo PSICreatureGroupInfo = new PSICreatureGroupInfo();
    [SerializeField]
    public PSICreatureAsItemInfo PSICreatureAsItemInfo = new PSICreatureAsItemInfo();
    /// <summary>
    /// LoadItemInDataBase files the creature into the butcher list for PSIButcher.ButcherType, the
    /// list GetButcherItemListSL returns. If this block is null, the creature is left out of every
    /// butcher list.
    /// </summary>
    [SerializeField]
    public PSIButcher PSIButcher = new PSIButcher();
}
