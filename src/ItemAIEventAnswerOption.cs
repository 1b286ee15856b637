/*
 * A plain data holder with a title, a type byte, a highlight flag and an index list.
 */
using System;
using TMPro;
using System.Collections.Generic;

public class ItemAIEventAnswerOption
{
    public string Title;

    public byte Type;

    public bool IsHighLight;

    public List<int> EnabledOnEndEventIndices = new List<int>();
}
