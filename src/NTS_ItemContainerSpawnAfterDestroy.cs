/*
 * Value struct bundling one NTS_ItemContainersRespawn value and one NTS_ItemContainersSpawn value.
 */
using UnityEngine;

public struct NTS_ItemContainerSpawnAfterDestroy
{
    public NTS_ItemContainersRespawn NTS_ItemContainersRespawn;
    public NTS_ItemContainersSpawn NTS_ItemContainersSpawn;
}
