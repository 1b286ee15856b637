/*
 * Shows details for one terrain object at a time: a plant, a rock or a tree. Each ReInit overload
 * stores its object and nulls the other two, fills the title, icon and labels, clears the item
 * slots, then fills progress and yield, tints the fade image from the owner's materials and
 * refreshes the health block. While the shift hider is active, Update calls all three
 * ReInitProgress overloads every frame. The two whose field is null return at once, so only the
 * object on show is refreshed. TryReInitPlant lets other code redraw the panel for a plant only
 * when that plant is the one displayed. Health is shown only for plants.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIPlantInfoPanelScript : MonoBehaviour
{
	[SerializeField]
	public   UIShiftHider 			uiShiftHider;
    [SerializeField]
    Color colorNormal;
    /// <summary>
    /// Bar colour used instead of colorNormal when the plant is burned.
    /// </summary>
    [SerializeField]
    Color colorRot;
    [SerializeField]
    Image imageItem;
    [SerializeField]
    Image imageFade;
    [SerializeField]
    UIMainSelectButtonPanelScript uiSelectButtonInfo;
    [SerializeField]
    TextMeshProUGUI textTitle;
    [SerializeField]
    TextMeshProUGUI textProgressTitle;
    [SerializeField]
    TextMeshProUGUI textProgressValue;
    [SerializeField]
    TextMeshProUGUI textTimeTitle;
    [SerializeField]
    TextMeshProUGUI textTimeValue;
    [SerializeField]
    TextMeshProUGUI textGainTitle;
    [SerializeField]
    Image imageBar;
    [SerializeField]
    Image imageFerilized;
    [SerializeField]
    private CanvasGroup canvasGroupHealthPanel;
    [SerializeField]
    private Image imageHealthBack;
    [SerializeField]
    private Image imageHealth;
    [SerializeField]
    private TextMeshProUGUI textHealth;

    /// <summary>
    /// After any ReInit overload, at most one of these three fields is non-null. Update and
    /// ButtonActionInfo branch on which one it is.
    /// </summary>
    TerrainPlant   terrainPlant;
    TerrainRock    terrainRock;
    TerrainTree    terrainTree;

    [SerializeField]
    List<UIItemSlotPanelScript> uiItemSlots = new List<UIItemSlotPanelScript>();
    // ==================================================================================================
    // ==================================================================================================
    // ==================================================================================================
    public void Init()
    {

    }

    public void ReInit(TerrainTree terrainTree)
    {
        // A null argument returns early and leaves the previously shown object and its fields
        // untouched.
        if(terrainTree == null)
        {
            return;
        }
        terrainRock = null;
        terrainPlant = null;
        this.terrainTree = terrainTree;

        UITools.CreateItemImage(terrainTree.ItemTerrainTree, ref imageItem);
        textTitle.text = terrainTree.ItemTerrainTree.PSIItem.Title;

		// Fallen trees show no progress, gain or time titles. ReInitProgress also blanks their
		// values every frame.
		if(terrainTree.Type == TerrainTree.TREE_TYPE.FALLEN)
        {
            textProgressTitle.text = string.Empty;
			textGainTitle.text = string.Empty;
			textTimeTitle.text = string.Empty;
		}
		else
        {
			textProgressTitle.text = LanguageManager.GetEntry("ui_ingame_plantinfomenu_progress_title");
			textGainTitle.text = LanguageManager.GetEntry("ui_ingame_rockinfomenu_gain_title");
			textTimeTitle.text = LanguageManager.GetEntry("ui_ingame_plantinfomenu_time_title");
		}
        // The info button is enabled for trees and plants and disabled for rocks. ButtonActionInfo
        // has no rock branch.
        uiSelectButtonInfo.SetEnabled(true);
        
        // Slots are emptied first. ReInitProgress then refills only as many as the spawn list has,
        // capped at the slot count, so extra slots stay blank.
        foreach(UIItemSlotPanelScript s in uiItemSlots)
        {
            s.SetNull();
        }
        ReInitProgress(terrainTree);
        // The fade image is tinted with the owner's menu name-panel colour.
        imageFade.color = AIPlayerManager.GetGeneralMaterials(terrainTree.NTIdentity.OwnerID).MCs.ColorMenuNamePanels;
        ReInitHealth();
    }

    public void ReInit(TerrainRock terrainRock)
    {
        if(terrainRock == null)
        {
            return;
        }
        terrainPlant = null;
        this.terrainRock = terrainRock;
        terrainTree = null;

        UITools.CreateItemImage(terrainRock.ItemTerrainRock, ref imageItem);
        textTitle.text = terrainRock.ItemTerrainRock.PSIItem.Title;
        textProgressTitle.text = LanguageManager.GetEntry("ui_ingame_rockinfomenu_progress_title");
        textGainTitle.text = LanguageManager.GetEntry("ui_ingame_rockinfomenu_gain_title");
        textTimeTitle.text = string.Empty;
        // Rocks have no timer, and the rock ReInitProgress never writes the time value, so it is
        // blanked once here.
        textTimeValue.text = string.Empty;
        uiSelectButtonInfo.SetEnabled(false);
        
        foreach(UIItemSlotPanelScript s in uiItemSlots)
        {
            s.SetNull();
        }
        ReInitProgress(terrainRock);
        imageFade.color = AIPlayerManager.GetGeneralMaterials(terrainRock.NTIdentity.OwnerID).MCs.ColorMenuNamePanels;
        ReInitHealth();
    }

    private void ReInitHealth()
    {
        if (terrainPlant != null)
        {
            // At full health the health block is fully transparent. Turning raycastTarget off
            // alongside it stops the hidden back image from receiving pointer raycasts.
            canvasGroupHealthPanel.alpha = terrainPlant.TerrainPlantStatusController.IsMaxHealth() ? 0f : 1f;
            imageHealth.fillAmount = terrainPlant.TerrainPlantStatusController.GetHealthValue01();
            // The cast truncates toward zero, for example 12.7 health shows as "12".
            textHealth.text = ((int)terrainPlant.TerrainPlantStatusController.CurrentHealth).ToString();
            imageHealthBack.raycastTarget = !terrainPlant.TerrainPlantStatusController.IsMaxHealth();
        }
        else
        {
            // Rocks and trees have no health, so the block is hidden and its back image stops
            // receiving raycasts.
            canvasGroupHealthPanel.alpha = 0f;
            imageHealthBack.raycastTarget = false;
        }
    }
    public void ReInit(TerrainPlant terrainPlant)
    {
        if(terrainPlant == null)
        {
            return;
        }
        terrainRock = null;
        this.terrainPlant = terrainPlant;
        terrainTree = null;
        UITools.CreateItemImage(terrainPlant.ItemTerrainPlant, ref imageItem);
        textTitle.text = terrainPlant.ItemTerrainPlant.PSIItem.Title;
        // A burned plant shows the rot title in place of the time title.
        textTimeTitle.text = terrainPlant.ItemTerrainPlant.PSITerrainPlant.IsBurned ? LanguageManager.GetEntry("ui_ingame_plantinfomenu_rot_title") : LanguageManager.GetEntry("ui_ingame_plantinfomenu_time_title");
        textProgressTitle.text = LanguageManager.GetEntry("ui_ingame_plantinfomenu_progress_title");
        textGainTitle.text = LanguageManager.GetEntry("ui_ingame_plantinfomenu_harvest_title");
        uiSelectButtonInfo.SetEnabled(true);
        
        foreach (UIItemSlotPanelScript s in uiItemSlots)
        {
            s.SetNull();
        }
        ReInitProgress(terrainPlant);
        // A plant inside a zone slot takes its colour from the zone's owner. Otherwise the plant's
        // own owner is used.
        if(terrainPlant.TerrainZonePlantSlot != null)
        {
            imageFade.color = AIPlayerManager.GetGeneralMaterials(terrainPlant.TerrainZonePlantSlot.TerrainZonePlants.NTIdentity.OwnerID).MCs.ColorMenuNamePanels;
        }
        else
        {
            imageFade.color = AIPlayerManager.GetGeneralMaterials(terrainPlant.NTIdentity.OwnerID).MCs.ColorMenuNamePanels;
        }
        ReInitHealth();
    }

    public static void TryReInitPlant(TerrainPlant terrainPlant)
    {
        // This static method reaches the single panel through MainManager.UIManager. It redraws
        // only when the panel is visible and is showing this same plant instance, so the call does
        // nothing for other plants.
        if (MainManager.UIManager.UIMainActionMenusPanelScript.UIPlantInfoPanelScript.uiShiftHider.IS_ACTIVE && MainManager.UIManager.UIMainActionMenusPanelScript.UIPlantInfoPanelScript.terrainPlant == terrainPlant)
        {
            MainManager.UIManager.UIMainActionMenusPanelScript.UIPlantInfoPanelScript.ReInit(terrainPlant);
        }
    }
    // ==================================================================================================
    // ==================================================================================================
    // ==================================================================================================
    void Update()
    {
        if(uiShiftHider.IS_ACTIVE)
        {
            // All three calls run each frame, and only the non-null field does any work.
            ReInitProgress(terrainPlant);
            ReInitProgress(terrainRock);
            ReInitProgress(terrainTree);
        }
    }

    public void ReInitProgress(TerrainTree terrainTree)
    {
			if (terrainTree == null)
			{
				return;
			}
            // The progress comes from the tree's expire timer as a 0 to 1 value, for example 0.456
            // shows as "45.6%".
            float value01 = terrainTree.NTTimerExpire.GetValue01();

            imageBar.color = colorNormal;
            imageBar.fillAmount = value01;
            textProgressValue.text = (100f * value01).ToString("0.0") + "%" ;

            imageFerilized.enabled = false;

            float timeLeft = terrainTree.NTTimerExpire.GetTimeLeftFloat();
        // A time left of exactly 0 shows the finished message. Any other value is formatted by
        // NTTimeManager.
        textTimeValue.text = timeLeft == 0f ? LanguageManager.GetEntry("ui_ingame_plantinfomenu_time_finished_msg") : NTTimeManager.ConvertToCoolMappedValue(timeLeft);
		// For fallen trees this overwrites the progress and time values just written with empty
		// text.
		if(terrainTree.Type == TerrainTree.TREE_TYPE.FALLEN)
        {
            textProgressValue.text = string.Empty;
		    textTimeValue.text = string.Empty;
        }

		// Tree yields show the full spawn counts of the current grow stage, not counts scaled by
		// progress as for plants.
		for (int j=0; j<terrainTree.GetPSITerrainTreeObjectObjectGrowStage().ItemUnitsSpawn.Count; j++)
            {
                if(j >= uiItemSlots.Count)
                {
                    break;
                }
                float count = terrainTree.GetPSITerrainTreeObjectObjectGrowStage().ItemUnitsSpawn[j].Count;
                uiItemSlots[j].ReInitWithFloat(ItemDataBase.GetItemByID(terrainTree.GetPSITerrainTreeObjectObjectGrowStage().ItemUnitsSpawn[j].IDItem), count);
            }
    }
 

        public void ReInitProgress(TerrainPlant terrainPlant)
        {

			if (terrainPlant == null)
			{
				return;
			}
            float value01 = terrainPlant.NTTimerExpire.GetValue01();

            // When the plant is burned the bar switches colour and its fill is inverted. For
            // example, a value01 of 0.3 gives a fill of 0.7, while the text still reads "30.0%".
            imageBar.color = terrainPlant.ItemTerrainPlant.PSITerrainPlant.IsBurned ? colorRot : colorNormal;
            imageBar.fillAmount = terrainPlant.ItemTerrainPlant.PSITerrainPlant.IsBurned ? 1.0f - value01 : value01;
            textProgressValue.text = (100f * value01).ToString("0.0") + "%" ;

            // The fertilized icon shows while the fertilized timer is still running, and never for
            // a burned plant.
            imageFerilized.enabled = !terrainPlant.NTTimerExpireFertilized.IsFinished() && !terrainPlant.ItemTerrainPlant.PSITerrainPlant.IsBurned;

            float timeLeft = terrainPlant.NTTimerExpire.GetTimeLeftFloat();
            textTimeValue.text = timeLeft == 0f ? LanguageManager.GetEntry("ui_ingame_plantinfomenu_time_finished_msg") : NTTimeManager.ConvertToCoolMappedValue(timeLeft);
            for(int j=0; j<terrainPlant.ItemTerrainPlant.PSITerrainPlant.ItemUnitsSpawn.Count; j++)
            {
                if(j >= uiItemSlots.Count)
                {
                    break;
                }
                // The projected yield grows with progress. For example, at 0.5 progress a spawn
                // count of 4 shows 2.0.
                float count = terrainPlant.NTTimerExpire.GetValue01() * terrainPlant.ItemTerrainPlant.PSITerrainPlant.ItemUnitsSpawn[j].Count;
                uiItemSlots[j].ReInitWithFloat(ItemDataBase.GetItemByID(terrainPlant.ItemTerrainPlant.PSITerrainPlant.ItemUnitsSpawn[j].IDItem), count);

            }
        }
    
        // ==================================================================================================
        // ==================================================================================================
        // ==================================================================================================
        public void ReInitProgress(TerrainRock terrainRock)
        {

			if (terrainRock == null)
			{
				return;
			}
            float value01 = terrainRock.NTProgressController.GetProgressValue01();
        
            imageBar.color = colorNormal;
            // The bar shows the remaining share. For example, progress 0.25 gives a fill of 0.75
            // and the text "25.0%".
            imageBar.fillAmount = 1.0f - terrainRock.NTProgressController.GetProgressValue01();
            textProgressValue.text = (100f *terrainRock.NTProgressController.GetProgressValue01()).ToString("0.0") + "%" ;

            imageFerilized.enabled = false;

            for(int j=0; j<terrainRock.ItemTerrainRock.PSITerrainRock.ItemUnitsSpawn.Count; j++)
            {
                if(j >= uiItemSlots.Count)
                {
                    break;
                }
                // Rock yields are whole spawn counts passed to the integer ReInit, not scaled by
                // progress.
                int count = terrainRock.ItemTerrainRock.PSITerrainRock.ItemUnitsSpawn[j].Count;
                uiItemSlots[j].ReInit(ItemDataBase.GetItemByID(terrainRock.ItemTerrainRock.PSITerrainRock.ItemUnitsSpawn[j].IDItem), count);
            }
        }
    
    public void ButtonActionClose()
    {
        MainManager.ModeChangeManager.SetModeNull();
        AudioKeys.Play("aui_ui_click00");
    }

    public void ButtonActionInfo()
    {
        // The plant is checked before the tree. With a rock on show, nothing happens and no sound
        // plays.
        if(terrainPlant != null)
        {
            MainManager.UIManager.UIItemInfoPanelScript.ReInit(terrainPlant.ItemTerrainPlant, UIManager.POSITION_PLANTINFOMENU_NORMAL, 269f);
            AudioKeys.Play("aui_ui_click00");
        }
        else if (terrainTree != null)
		{
			MainManager.UIManager.UIItemInfoPanelScript.ReInit(terrainTree.ItemTerrainTree, UIManager.POSITION_PLANTINFOMENU_NORMAL, 269f);
			AudioKeys.Play("aui_ui_click00");
		}
	}


    public void SetActive(bool isActive)
    {
        // Showing and hiding go only through the shift hider, so the game object stays active.
        uiShiftHider.SetActive(isActive);
    }
}
