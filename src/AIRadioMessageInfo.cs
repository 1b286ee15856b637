/*
 * Holds data for one radio message kind: type, sprites, title, pricing and timing defaults, a
 * related event reference with cooldown, and a list of option records. It has no methods, so all
 * behavior comes from the code that reads it.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIRadioMessageInfo
{
    public string KeyThis;
    public AIRadioMessageManager.MESSAGE_TYPE MessageType;
    public Sprite Sprite;
    public Sprite SpriteInvalid;
    public string Title;

    public decimal PriceGeneral = 1;

    public decimal TimePrice;

    public float Time = 2880f;

    public float TimeDown = 360f;

    public int TimeSteps = 4;

    public float TimeCall = 10;

    /// <summary>
    /// Starts empty rather than null, so entries can be added without a null check.
    /// </summary>
    public List<decimal> PerSlotPrices = new List<decimal>();

    /// <summary>
    /// Defaults to -1 unless assigned.
    /// </summary>
    public int AIEventIDReleated = -1;

    public float AIEventCoolDownTime = 100f;

    public List<AIRadioMessageOption> AIRadioMessageOptions =
        new List<AIRadioMessageOption>();

    public class AIRadioMessageOption
    {
        public Sprite Sprite;
        public string Title;
        public decimal Price;
        public string TradeIcon;
    }
}
