/*
 * Wraps an array of NTS_LoadOwnerIDMapper pairs; a default-constructed value leaves the array
 * null.
 */
using UnityEngine;

public struct NTS_LoadOwnerIDMappersB
{
    public NTS_LoadOwnerIDMapper[] NTS_LoadOwnerIDMappers;
}
