/*
 * Single-field struct holding one byte value, so it can only hold 0 to 255.
 */
using UnityEngine;

public struct NTS_StateUpdateNpcJobSectionType
{
    public byte Value;
}
