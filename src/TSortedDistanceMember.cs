/*
 * Pairs an arbitrary object reference with its squared distance stored as Single.
 */
using System;
using UnityEngine;

public struct TSortedDistanceMember
{
    public object Object;
    public Single SqrDistance;
}
