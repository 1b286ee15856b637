/*
 * Single-field struct holding a creature identity in NTItentidyIDCreature, spelled as it stands.
 */
using UnityEngine;
using System;

public struct NTS_CreatureJobStayAnimalConvertPartInit
{
    public Int32 NTItentidyIDCreature;
}
