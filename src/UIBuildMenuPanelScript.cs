/*
 * Drives the build menu panel: it switches among category tabs, shows the matching tab panel and
 * localized title, and passes the chosen section and destroy settings to the player's build
 * controller and the mode manager. Init must run first; it initializes the three tab panels, wires
 * seven category actions into the switch buttons and opens the construction tab. Each category
 * handler stores its section in CurrentSortType and then calls ButtonAction, which hides all tab
 * panels, shows one, and resets the build mode for that section. ReInit replays the stored
 * section, while ReInitFromScienceManager refreshes only the general panel's fields.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIBuildMenuPanelScript : MonoBehaviour
{
	[SerializeField]
	public UIShiftHider uiShiftHider;

	[SerializeField]
	public UISwitchButtonsSelect UISwitchButtonsSelect;

	[SerializeField]
	private TextMeshProUGUI textTitle;

	//различные вкладки данного меню
	[SerializeField]
	public UIBuildMenuTabConstructionPanelScript UIBuildMenuTabConstructionPanelScript;

	[SerializeField]
	public UIBuildMenuTabRoofPanelScript UIBuildMenuTabRoofPanelScript;

	[SerializeField]
	public UIBuildMenuTabGeneralPanelScript UIBuildMenuTabGeneralPanelScript;

	[SerializeField]
	public UIMainSelectButtonPanelScript UISelectButtonPowerTab;

	/// <summary>
	/// Last section chosen through a category handler; ReInit rebuilds the menu from it.
	/// </summary>
	public BuildingManager.BUILD_TYPE_SECTION CurrentSortType;

	//разрушить объект
	[SerializeField]
	public UIMainSelectButtonPanelScript UISelectButtonDestroyBuildComponent;

	//разрушить блок
	[SerializeField]
	public UIMainSelectButtonPanelScript UISelectButtonDestroyBlocks;

	//удалить кабели
	[SerializeField]
	public UIMainSelectButtonPanelScript UISelectButtonDestroyPowerCables;


	public void Init()
	{
		UIBuildMenuTabConstructionPanelScript.Init();
		UIBuildMenuTabRoofPanelScript.Init();
		UIBuildMenuTabGeneralPanelScript.Init();

		// The array's order sets which action each switch-button index runs: 0 is construction, 1
		// roofs, 2 doors, 3 craft, 4 furniture, 5 power, 6 defence. Reordering it changes what
		// every button does.
		UISwitchButtonsSelect.Init(new System.Action[] {
			ButtonActionBuildComponentsConstruction,
			ButtonActionBuildComponentsRoofs,
			ButtonActionBuildComponentsDoors,
			ButtonActionBuildComponentsCraftTables,
			ButtonActionBuildComponentsFurniture,
			ButtonActionBuildComponentsPower,
			ButtonActionBuildComponentsDefense } );

		UISwitchButtonsSelect.SetButtonClickedAtIndex(0);

		// The construction tab is then opened directly, so its panel, title and build mode are set
		// up as soon as Init ends.
		ButtonActionBuildComponentsConstruction();

	}

	//строительные объекты *меню конструкция
	public void ButtonActionBuildComponentsConstruction()
	{
		// The section is stored before ButtonAction runs, so a later ReInit repeats this same tab.
		CurrentSortType = BuildingManager.BUILD_TYPE_SECTION.CONSTRUCTION;
		ButtonAction(CurrentSortType);

		AudioKeys.Play("aui_ui_switch00");
	}

	//строительные объекты *меню крыши
	public void ButtonActionBuildComponentsRoofs()
	{
		CurrentSortType = BuildingManager.BUILD_TYPE_SECTION.ROOFS;
		ButtonAction(CurrentSortType);

		AudioKeys.Play("aui_ui_switch00");
	}

	//строительные объекты *меню двери
	public void ButtonActionBuildComponentsDoors()
	{
		CurrentSortType = BuildingManager.BUILD_TYPE_SECTION.DOORS;
		ButtonAction(CurrentSortType);

		AudioKeys.Play("aui_ui_switch00");
	}

	//строительные объекты *меню о крафт
	public void ButtonActionBuildComponentsCraftTables()
	{
		CurrentSortType = BuildingManager.BUILD_TYPE_SECTION.CRAFT;
		ButtonAction(CurrentSortType);

		AudioKeys.Play("aui_ui_switch00");
	}

	//строительные объекты *меню мебель
	public void ButtonActionBuildComponentsFurniture()
	{
		CurrentSortType = BuildingManager.BUILD_TYPE_SECTION.FURNITURE;
		ButtonAction(CurrentSortType);

		AudioKeys.Play("aui_ui_switch00");
	}

	//строительные объекты *меню защита
	public void ButtonActionBuildComponentsDefense()
	{
		CurrentSortType = BuildingManager.BUILD_TYPE_SECTION.DEFENCE;
		ButtonAction(CurrentSortType);

		AudioKeys.Play("aui_ui_switch00");
	}


	//строительные объекты *меню энергия
	public void ButtonActionBuildComponentsPower()
	{
		CurrentSortType = BuildingManager.BUILD_TYPE_SECTION.POWER;
		ButtonAction(CurrentSortType);

		AudioKeys.Play("aui_ui_switch00");
	}

	//удалить объекты построек
	public void ButtonActionDestroyBuildComponent()
	{
		// Acts as a toggle: pressing while already in DESTROY mode returns the build menu to NULL
		// mode.
		if (MainManager.MainPlayer.PlayerBuildController.Mode == PlayerBuildController.MODE.DESTROY)
		{
			//отключить режим
			MainManager.ModeChangeManager.SetModeBuildMenuMode(PlayerBuildController.MODE.NULL);
		}
		else
		{
			//включить режим удаления
			MainManager.ModeChangeManager.SetModeBuildMenuMode(PlayerBuildController.MODE.DESTROY);
		}

		AudioKeys.Play("aui_ui_click00");
	}


	//удалить объекты построек
	public void ButtonActionDestroyModeBlocks()
	{
		// Only chooses what destroy mode targets (blocks here); it does not switch DESTROY mode on
		// or off.
		MainManager.MainPlayer.PlayerBuildController.SetDestroyMode(DestroyBuildComponentsInfoTotal.MODE.BLOCK);
		AudioKeys.Play("aui_ui_click00");
	}

	public void ButtonActionDestroyModePowerCables()
	{
		MainManager.MainPlayer.PlayerBuildController.SetDestroyMode(DestroyBuildComponentsInfoTotal.MODE.POWERCABLE);
		AudioKeys.Play("aui_ui_click00");
	}


	//Кнопка установлена *конструкция
	public void ButtonAction(BuildingManager.BUILD_TYPE_SECTION buildTypeSection)
	{
		//настройка скрытия кнопок и панелей
		if (buildTypeSection == BuildingManager.BUILD_TYPE_SECTION.CONSTRUCTION)
		{
			// Every branch hides all three tab panels before showing one, so exactly one panel is
			// active afterwards.
			SetAllPanelsActiveFalse();

			UIBuildMenuTabConstructionPanelScript.gameObject.SetActive(true);
			textTitle.text = LanguageManager.GetEntry("ui_main_action_build_tab_construction_title");
		}
		else if (buildTypeSection == BuildingManager.BUILD_TYPE_SECTION.ROOFS)
		{
			SetAllPanelsActiveFalse();

			UIBuildMenuTabRoofPanelScript.gameObject.SetActive(true);
			textTitle.text = LanguageManager.GetEntry("ui_main_action_build_tab_roofs_title");
		}
		else
		{
			// The doors, crafting, furniture, power and defence tabs share one general panel,
			// which is told the section to fill itself with.
			if (buildTypeSection == BuildingManager.BUILD_TYPE_SECTION.DOORS)
			{
				textTitle.text = LanguageManager.GetEntry("ui_main_action_build_tab_doors_title");
			}
			else if (buildTypeSection == BuildingManager.BUILD_TYPE_SECTION.CRAFT)
			{
				textTitle.text = LanguageManager.GetEntry("ui_main_action_build_tab_crafting_title");
			}
			else if (buildTypeSection == BuildingManager.BUILD_TYPE_SECTION.FURNITURE)
			{
				textTitle.text = LanguageManager.GetEntry("ui_main_action_build_tab_furniture_title");
			}
			else if (buildTypeSection == BuildingManager.BUILD_TYPE_SECTION.POWER)
			{
				textTitle.text = LanguageManager.GetEntry("ui_main_action_build_tab_power_title");
			}
			else if (buildTypeSection == BuildingManager.BUILD_TYPE_SECTION.DEFENCE)
			{
				textTitle.text = LanguageManager.GetEntry("ui_main_action_build_tab_defence_title");
			}

			SetAllPanelsActiveFalse();
			UIBuildMenuTabGeneralPanelScript.gameObject.SetActive(true);
			// The title is set before this call; a section matching none of the five checks still
			// shows the general panel but leaves the previous title.
			UIBuildMenuTabGeneralPanelScript.ButtonAction(buildTypeSection);
		}

		// Panels and title are updated even with no player; only the player-dependent steps below
		// are skipped.
		if(MainManager.MainPlayer == null)
		{
			return;
		}

		// The roof zone is shown only while the ROOFS tab is open and is cleared by every other
		// tab.
		MainManager.MainPlayer.PlayerBuildController.ShowRoofZone = (buildTypeSection == BuildingManager.BUILD_TYPE_SECTION.ROOFS);
		// Changing tabs always resets the build mode to NULL while passing the new section along.
		MainManager.ModeChangeManager.SetModeBuildMenuMode(PlayerBuildController.MODE.NULL, buildTypeSection);
	}

	//установить все панели вкладок неактивными
	private void SetAllPanelsActiveFalse()
	{
		UIBuildMenuTabConstructionPanelScript.gameObject.SetActive(false);
		UIBuildMenuTabRoofPanelScript.gameObject.SetActive(false);
		UIBuildMenuTabGeneralPanelScript.gameObject.SetActive(false);
	}


	//штука для того, чтобы можно было перестраивать панели построек извне не меняя окно

	//переинициализировать строительное меню (для случая наличия/отсутсвия объектов построек)
	public void ReInitFromScienceManager()
	{
		// Refreshes only the general panel's fields; the active tab and title stay unchanged.
		UIBuildMenuTabGeneralPanelScript.ReInitFields();
	}


	//переинициализировать строительное меню (для случая наличия/отсутсвия объектов построек)
	public void ReInit()
	{
		ButtonAction(CurrentSortType);
	}

	//закрыть меню
	public void ButtonActionClose()
	{
		// Clears the current mode entirely rather than only the build menu mode.
		MainManager.ModeChangeManager.SetModeNull();

		AudioKeys.Play("aui_ui_click00");
	}

	//отобразить ли панель
	public void SetActive(bool isActive)
	{
		// Visibility goes through uiShiftHider instead of toggling this GameObject directly.
		uiShiftHider.SetActive(isActive);
	}
}
