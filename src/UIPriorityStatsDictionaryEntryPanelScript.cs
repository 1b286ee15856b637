/*
 * Draws one row of a priority list bound to either a BuildComponent or a TerrainZone, which is
 * held as a plain object. ReInit stores the object and draws its icon, title and priority. The up
 * and down buttons change the priority by one through the object's priority controller and redraw
 * the button from the value read back. The target button asks LogInfo to move to the object's
 * position. Objects of any other type are ignored by every method, apart from the click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIPriorityStatsDictionaryEntryPanelScript : MonoBehaviour
{
    [SerializeField]
    public RectTransform rectTransformThis;
	[SerializeField]
	Image imageItem;
	[SerializeField]
	Sprite spriteEmpty;
	[SerializeField]
	Sprite spriteTrade;
	[SerializeField]
	public TextMeshProUGUI textTitle;
    [SerializeField]
    UIPriorityButtonPanelScript uiPriorityButton;
    
    /// <summary>
    /// Typed as object, so each method re-checks the runtime type before use.
    /// </summary>
    public object ReferencedObject = null;

    // =============================================================
    // =============================================================
    // =============================================================
    public void Init()
    {
        // Connects the priority button's up and down callbacks to this row. It must run before the
        // buttons are used.
        uiPriorityButton.Init(ButtonActionPriorityUp, ButtonActionPriorityDown);
    }
    
	public void ReInit(object referencedObject)
	{
        ReferencedObject = referencedObject;
        ReInitStuff();
	}


	private void ReInitStuff()
    {
        if (ReferencedObject is BuildComponent)
        {
            BuildComponent buildComponent = (BuildComponent)ReferencedObject;

            imageItem.sprite = buildComponent.ItemBuildComponent.PSIItem.ItemSprite;
            imageItem.color = Color.white;

            textTitle.text = buildComponent.ItemBuildComponent.PSIItem.Title;
            // The same constant 9 is passed with the priority in all six ReInit calls on the
            // priority button.
            uiPriorityButton.ReInit(buildComponent.BCM.BCMPriorityController.Priority, 9);
        }
        else if (ReferencedObject is TerrainZone)
        {
            TerrainZone terrainZone = (TerrainZone)ReferencedObject;

            if (terrainZone is TerrainZoneItems)
            {
                // Item zones of type NULL get the grey empty sprite, and TRADE zones get the trade
                // sprite. Any other type leaves whatever sprite and colour the row last had.
                if (terrainZone.Type == TerrainZone.TYPE.NULL)
                {
                    imageItem.sprite = spriteEmpty;
                    imageItem.color = new Color(0.310f, 0.310f, 0.310f, 1.000f);
                }
                else if (terrainZone.Type == TerrainZone.TYPE.TRADE)
                {
                    imageItem.sprite = spriteTrade;
                    imageItem.color = Color.white;
                }
            }
            else if (terrainZone is TerrainZonePlants)
            {
                TerrainZonePlants terrainZonePlants = (TerrainZonePlants)terrainZone;
                // A plant zone with no allowed plant shows the grey empty sprite. Otherwise it
                // shows the allowed item's sprite at full colour.
                imageItem.sprite = terrainZonePlants.ItemTerrainPlantAllowed == null ? spriteEmpty : terrainZonePlants.ItemTerrainPlantAllowed.PSIItem.ItemSprite;
                imageItem.color = terrainZonePlants.ItemTerrainPlantAllowed == null ? new Color(0.310f, 0.310f, 0.310f, 1.000f) : Color.white;
            }

            // Title and priority are set for every zone kind, including those whose icon was left
            // unchanged above.
            textTitle.text = terrainZone.Name;
            uiPriorityButton.ReInit(terrainZone.BCMPriorityController.Priority, 9);
        }
    }
    // ==================================================
    // Action
    // ==================================================
    public void ButtonActionPriorityUp()
    {
        if (ReferencedObject is BuildComponent)
        {
            BuildComponent buildComponent = (BuildComponent)ReferencedObject;
            // The button is redrawn from the value read back from the controller, not from a
            // locally incremented number.
            buildComponent.BCM.BCMPriorityController.ChangePriority(1);
            uiPriorityButton.ReInit(buildComponent.BCM.BCMPriorityController.Priority, 9);
        }
        else if (ReferencedObject is TerrainZone)
        {
            TerrainZone terrainZone = (TerrainZone)ReferencedObject;
            terrainZone.BCMPriorityController.ChangePriority(1);
            uiPriorityButton.ReInit(terrainZone.BCMPriorityController.Priority, 9);
        }
        AudioKeys.Play("aui_ui_click00");           
    }

    public void ButtonActionPriorityDown()
    {
        if (ReferencedObject is BuildComponent)
        {
            BuildComponent buildComponent = (BuildComponent)ReferencedObject;
            buildComponent.BCM.BCMPriorityController.ChangePriority(-1);
            uiPriorityButton.ReInit(buildComponent.BCM.BCMPriorityController.Priority, 9);
        }
        else if (ReferencedObject is TerrainZone)
        {
            TerrainZone terrainZone = (TerrainZone)ReferencedObject;
            // Same path as priority up but with -1. The click sound below is a different key.
            terrainZone.BCMPriorityController.ChangePriority(-1);
            uiPriorityButton.ReInit(terrainZone.BCMPriorityController.Priority, 9);
        }
        AudioKeys.Play("aui_ui_click00_deep");
    }

    public void ButtonActionTarget()
    {
        if (ReferencedObject is BuildComponent)
        {
            // The casts pick the matching LogInfo overload for each object type.
            LogInfo.TryGoToTargetPositionFromObject((BuildComponent)ReferencedObject);
        }
        else if(ReferencedObject is TerrainZone)
        {
            LogInfo.TryGoToTargetPositionFromObject((TerrainZone)ReferencedObject);
        }
        AudioKeys.Play("aui_ui_click00");
    }
}
