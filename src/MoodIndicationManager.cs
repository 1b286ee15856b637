/*
 * Picks a sprite for a mood event and passes it to an NPC's name panel icon. The static entry
 * point forwards to the instance held by MainManager. That instance drops the request if the NPC
 * or its panel is missing, if the NPC isn't the main owner's (when that check is on), or if the
 * mood penalty setting is OFF.
 */
using UnityEngine;

public class MoodIndicationManager : MonoBehaviour
{
	///// MoodIndication Manager -START

	public enum MI_TYPE
	{
		EATEN_MEAT, EATEN_VEGETABLES, EATEN_HUMANMEAT, FOOD_POISONING, NO_BED, EXPECTATIONS_RAISED, ROTTEN_SMELL
	}

	[SerializeField] public Sprite MISpriteUnknown;
	[SerializeField] public Sprite MISpriteEatenMeat;
	[SerializeField] public Sprite MISpriteEatenVegetables;
    [SerializeField] public Sprite MISpriteEatenHumanMeat;
	[SerializeField] public Sprite MISpriteFoodPoisoning;
	[SerializeField] public Sprite MISpriteNoBed;
	[SerializeField] public Sprite MISpriteExpectationsRaised;
	[SerializeField] public Sprite MISpriteRottenSmell;

    /// <summary>
    /// Callers need no instance reference, but MainManager.MoodIndicationManager must already be
    /// assigned.
    /// </summary>
    public static void TryAddMoodIndicatorToNpc(Npc npc, MI_TYPE miType, bool isOnlyMainPlayer = true) {
        MainManager.MoodIndicationManager.TryAddMoodIndicatorToNpcLocal (npc, miType, isOnlyMainPlayer);
    }

    private void TryAddMoodIndicatorToNpcLocal (Npc npc, MI_TYPE miType, bool isOnlyMainPlayer)
    {
		if (npc == null)
			return;
		if (npc.UIIconNpcNamePanelScript == null)
			return;
        // isOnlyMainPlayer defaults to true, so by default only NPCs owned by the main player get
        // icons.
        if (isOnlyMainPlayer && !npc.NTIdentity.IsMainOwner ())
			return;

        if (Settings.MOOD_ACTION_PENAL_MODE == Settings.MOOD_ACTIONPENAL_MODE.OFF)
			return;

		// Every listed MI_TYPE replaces this default. A value outside the branches keeps the
		// unknown sprite and passes showIcon false to the panel.
		Sprite miSprite = MISpriteUnknown;
		bool showIcon = false;

		if (miType == MI_TYPE.EATEN_MEAT)
		{
			miSprite = MISpriteEatenMeat;
			showIcon = true;
		}
		else if (miType == MI_TYPE.EATEN_VEGETABLES)
		{
			miSprite = MISpriteEatenVegetables;
			showIcon = true;
		}
        else if (miType == MI_TYPE.EATEN_HUMANMEAT)
        {
			miSprite = MISpriteEatenHumanMeat;
			showIcon = true;
        }
		else if (miType == MI_TYPE.FOOD_POISONING)
		{
			miSprite = MISpriteFoodPoisoning;
			showIcon = true;
		}
		else if (miType == MI_TYPE.NO_BED)
		{
			miSprite = MISpriteNoBed;
			showIcon = true;
		}
		else if (miType == MI_TYPE.EXPECTATIONS_RAISED)
		{
			miSprite = MISpriteExpectationsRaised;
			showIcon = true;
		}
		else if (miType == MI_TYPE.ROTTEN_SMELL)
		{
			miSprite = MISpriteRottenSmell;
			showIcon = true;
		}

		npc.UIIconNpcNamePanelScript.SetMoodIndicatorActive (miType, miSprite, showIcon);
    }

	///// MoodIndication Manager -END
}
