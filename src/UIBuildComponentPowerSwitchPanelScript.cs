using UnityEngine;

/// <summary>
/// The power switch's part of the build component menu: its ON, OFF and TIMER buttons and the
/// timer's 24 hour buttons. A button only sets the wanted state (SetStateClient,
/// SetTimeScheduleStateClient); a colonist carries it out at the switch.
/// </summary>
public class UIBuildComponentPowerSwitchPanelScript : MonoBehaviour
{
	private static BuildComponentPowerSwitch GetPowerSwitch()
	{
		return MainManager.MainPlayer.PlayerBuildComponentController.CurrentBuildComponent as BuildComponentPowerSwitch;
	}

	public void ButtonActionState(NTSettingsBase.BuildeComponentPowerSwitchState state)
	{
		GetPowerSwitch().SetStateClient((int)state);
		AudioKeys.Play("aui_ui_click00");
	}

	/// <summary>
	/// The hour's slot of the timer turns from on to off or back.
	/// </summary>
	public void ButtonActionHour(int hour)
	{
		BuildComponentPowerSwitch powerSwitch = GetPowerSwitch();
		powerSwitch.SetTimeScheduleStateClient(hour, 1 - powerSwitch.WantTimeSchedule.WantTimeSlots[hour]);
		AudioKeys.Play("aui_ui_click00");
	}
}
