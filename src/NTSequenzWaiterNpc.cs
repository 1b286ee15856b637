/*
 * Holds an NTSequenzedControllerNpc field alongside general and NPC wait IDs.
 */
using System;
using UnityEngine;

public struct NTSequenzWaiterNpc
{
    public NTSequenzedControllerNpc NTSequenzedControllerNpc;

    public Int32 WaitIDGeneral;
    public Int32 WaitIDNpc;
}
