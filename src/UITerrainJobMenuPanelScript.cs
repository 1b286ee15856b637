using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Menu of the terrain jobs (opened and closed by UIMainActionMenusPanelScript through the mode
/// change manager); its shift hider tells whether it is open. Its buttons choose the tool (cut
/// trees, mine blocks, hunt animals, cut plants); a left drag over the world then marks the
/// targets on the dragged blocks (the blocks under the mouse at press and release, from the
/// player's PlayerInteractController), or with X held takes the marks back.
/// </summary>
public class UITerrainJobMenuPanelScript : MonoBehaviour
{
	public enum MODE
	{
		NULL,
		CUT_TREE,
		MINE_BLOCKS,
		HUNT_ANIMAL,
		CUT_PLANT
	}

	[SerializeField]
	public UIShiftHider uiShiftHider;

	public MODE Mode { get; private set; } = MODE.NULL;

	private const int AREA_MAX = 10;

	private List<TerrainBlock> terrainBlockArea = new List<TerrainBlock>();

	public void SetActive(bool isActive)
	{
		uiShiftHider.SetActive(isActive);
		if (!isActive)
		{
			Mode = MODE.NULL;
		}
	}

	/// <summary>
	/// A tool button: the menu opens (if needed) with the tool chosen.
	/// </summary>
	public void ButtonActionMode(int mode)
	{
		if (MainManager.ModeChangeManager.Mode != ModeChangeManager.MODE.TERRAINJOB_MENU)
		{
			MainManager.ModeChangeManager.SetModeTerrainJobMenu(true);
		}
		Mode = (MODE)mode;
		AudioKeys.Play("aui_ui_click00");
	}

	/// <summary>
	/// After the frame's pointing (PlayerInteractController.Update): a released left button ends
	/// the drag of the chosen tool.
	/// </summary>
	private void LateUpdate()
	{
		if (Mode == MODE.NULL || !NTSettings.IS_SCENE_LOADED || MainManager.MainPlayer == null
			|| MainManager.ModeChangeManager.Mode != ModeChangeManager.MODE.TERRAINJOB_MENU || !Input.GetMouseButtonUp(0))
		{
			return;
		}
		PlayerInteractController pointing = MainManager.MainPlayer.PlayerInteractController;
		TF.RecalculateTerrainBlocksZoneArea(terrainBlockArea, pointing.TerrainBlockDown, pointing.TerrainBlockUp, AREA_MAX, AREA_MAX, null);
		Execute(MainInputManager.IS_X_PRESSED);
	}

	/// <summary>
	/// Marks (or with isRemove unmarks) the targets of the tool on the dragged blocks and the
	/// blocks on top of them (what stands on the ground).
	/// </summary>
	private void Execute(bool isRemove)
	{
		List<TerrainBlock> terrainBlocks = new List<TerrainBlock>(terrainBlockArea);
		foreach (TerrainBlock terrainBlock in terrainBlockArea)
		{
			TerrainBlock terrainBlockTop = TF.TerrainBlockTopBlock(terrainBlock);
			if (terrainBlockTop != null)
			{
				terrainBlocks.Add(terrainBlockTop);
			}
		}
		switch (Mode)
		{
			case MODE.CUT_TREE:
				TerrainJobManager.NTSendTerrainJobCutTreeClient(terrainBlocks.ConvertAll(terrainBlock => new TerrainJobCutTreeInfoSingle { TerrainBlock = terrainBlock, IsValid = true }), isRemove);
				AudioKeys.Play(isRemove ? AudioKeys.AUKEY_INGAME_REMOVETERRAINJOB_TREE : AudioKeys.AUKEY_INGAME_ADDTERRAINJOB_TREE);
				break;
			case MODE.MINE_BLOCKS:
				TerrainJobManager.NTSendTerrainJobMineBlocksClient(terrainBlocks.ConvertAll(terrainBlock => new TerrainJobMineBlockInfoSingle { TerrainBlock = terrainBlock, IsValid = true }), isRemove);
				AudioKeys.Play(isRemove ? AudioKeys.AUKEY_INGAME_REMOVETERRAINJOB_MINE : AudioKeys.AUKEY_INGAME_ADDTERRAINJOB_MINE);
				break;
			case MODE.CUT_PLANT:
				TerrainJobManager.NTSendTerrainJobCutPlantClient(terrainBlocks.ConvertAll(terrainBlock => new TerrainJobCutPlantInfoSingle { TerrainBlock = terrainBlock, IsValid = true }), isRemove);
				AudioKeys.Play(isRemove ? AudioKeys.AUKEY_INGAME_REMOVETERRAINJOB_PLANT : AudioKeys.AUKEY_INGAME_ADDTERRAINJOB_PLANT);
				break;
			case MODE.HUNT_ANIMAL:
				List<TerrainJobHuntAnimalInfoSingle> huntInfos = new List<TerrainJobHuntAnimalInfoSingle>();
				foreach (Animal animal in NpcManager.Animals)
				{
					if (terrainBlocks.Contains(animal.AnimalMoveController.GetCurrentTerrainBlock()))
					{
						huntInfos.Add(new TerrainJobHuntAnimalInfoSingle { Animal = animal, IsValid = true });
					}
				}
				TerrainJobManager.NTSendTerrainJobHuntAnimalClient(huntInfos, isRemove);
				AudioKeys.Play(isRemove ? AudioKeys.AUKEY_INGAME_REMOVETERRAINJOB_HUNT : AudioKeys.AUKEY_INGAME_ADDTERRAINJOB_HUNT);
				break;
		}
	}
}
