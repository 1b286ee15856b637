using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of NpcInteractController.
/// NpcInteractController.Save fills it and NpcInteractController.Load reads it back.
/// </summary>
[Serializable]
public class SaveNpcInteractController : SaveCreatureInteractController
{
	public SaveNpcRememberController SaveNpcRememberController;
	public bool IsOnWayToInteraction;
	public bool IsInteracting;
	public bool IsDefaultDialog;
	public UIIconNpcNamePanelScript.DIALOG_ICON_TYPE DialogIconType;
	public NpcInteractController.INTERACT_TYPE InteractType;
	public bool IsKeepIconAfterEvent;
	public List<SaveAIDialogController> SaveAIDialogControllers = new List<SaveAIDialogController>();
}
