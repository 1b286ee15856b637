using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// The radio's part of the build component menu: the request being edited
/// (AIRadioMessageManager.AIPlayerRadioMessageInfoCurrent: its message, options, time steps, price,
/// time and the message's cooldown) with its send button, and the player's requests, each with
/// whether its call can be made, which can be withdrawn while not called. A button only sends the
/// request or its withdrawal; a colonist at work makes the call at a radio.
/// </summary>
public class UIBuildComponentRadioPanelScript : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI textMessage = null;
	[SerializeField] private TextMeshProUGUI textOptions = null;
	[SerializeField] private TextMeshProUGUI textPrice = null;
	[SerializeField] private TextMeshProUGUI textTime = null;
	[SerializeField] private TextMeshProUGUI textCoolDown = null;
	[SerializeField] private TextMeshProUGUI textRequests = null;

	private static AIRadioMessageManager.AIPlayerRadioMessageInfo Current
	{
		get { return AIRadioMessageManager.AIPlayerRadioMessageInfoCurrent; }
	}

	/// <summary>
	/// The first message is chosen while none is.
	/// </summary>
	public void ReInit()
	{
		if (Current.AIRadioMessageInfo == null && AIRadioMessageManager.AIRadioMessageInfos.Count > 0)
		{
			Current.ReInit(AIRadioMessageManager.AIRadioMessageInfos.Values.First());
		}
		if (Current.AIRadioMessageInfo == null)
		{
			return;
		}
		int ownerID = NTSettings.MAIN_OWNER_ID;
		AIRadioMessageInfo aiInfo = Current.AIRadioMessageInfo;
		Current.RecalculateAll();
		textMessage.text = aiInfo.Title;
		textOptions.text = string.Join("\n", aiInfo.AIRadioMessageOptions.Select((o, i) => (Current.ContainsSlotSelectedIndex(i) ? "[x] " : "[ ] ") + o.Title + " " + o.Price));
		textPrice.text = Current.FullPrice.ToString();
		textTime.text = NTTimeManager.ConvertToCoolMappedValue(Current.Time);
		float coolDown = AIRadioMessageManager.GetCoolDownTime(aiInfo, ownerID);
		textCoolDown.text = coolDown == -1 ? string.Empty : NTTimeManager.ConvertToCoolMappedValue(coolDown);
		AIRadioMessageManager.AIPlayerRadioMessageController controller;
		textRequests.text = !AIRadioMessageManager.AIPlayerRadioMessageControllers.TryGetValue(ownerID, out controller) ? string.Empty : string.Join("\n", controller.AIPlayerRadioMessageInfos.Select(r =>
			r.AIRadioMessageInfo.Title + " " + r.FullPrice + " " + (r.IsCallDone ? NTTimeManager.ConvertToCoolMappedValue(r.NTTimerArrive.GetTimeLeftFloat()) : AIRadioMessageManager.CheckRadioCallValid(ownerID, r.ID).ToString())));
	}

	public void ButtonActionMessage(string key)
	{
		Current.ReInit(AIRadioMessageManager.AIRadioMessageInfos[key]);
		ReInit();
		AudioKeys.Play("aui_ui_click00");
	}

	/// <summary>
	/// The option is chosen or no longer.
	/// </summary>
	public void ButtonActionOption(int index)
	{
		Current.SetSlotSelectedIndex(index, !Current.ContainsSlotSelectedIndex(index));
		ReInit();
		AudioKeys.Play("aui_ui_click00");
	}

	/// <summary>
	/// A step more (1) shortens the time for its price, a step less (-1) lengthens it.
	/// </summary>
	public void ButtonActionTimeStep(int value)
	{
		if (value > 0 ? !Current.IsTimeStepDownAllowed() : !Current.IsTimeStepUpAllowed())
		{
			return;
		}
		Current.SetTimeStep(value);
		ReInit();
		AudioKeys.Play("aui_ui_click00");
	}

	public void ButtonActionSend()
	{
		if (Current.AIRadioMessageInfo == null || Current.IsSlotsSelectedEmpty())
		{
			return;
		}
		AIRadioMessageManager.NT_SendAIPlayerRadioMessageInfoClient();
		AudioKeys.Play("aui_ui_click00");
	}

	/// <summary>
	/// The player's request at the index (in the list of requests) is withdrawn.
	/// </summary>
	public void ButtonActionDelete(int index)
	{
		AIRadioMessageManager.NT_SendAIPlayerRadioMessageInfoDeleteClient(AIRadioMessageManager.AIPlayerRadioMessageControllers[NTSettings.MAIN_OWNER_ID].AIPlayerRadioMessageInfos[index]);
		AudioKeys.Play("aui_ui_click00");
	}
}
