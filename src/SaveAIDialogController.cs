using System;

/// <summary>
/// Saved state of an AIDialogController: the dialog, its event and how far it got.
/// NpcInteractController.Load keys the loaded dialog by AIPlayerIDTarget, so it must be the id of
/// the player the dialog is with.
/// </summary>
[Serializable]
public class SaveAIDialogController
{
	public int AIPlayerIDTarget;
	public string KeyDialog;
	public int EventID;
	public int CurrentIndex;
}
