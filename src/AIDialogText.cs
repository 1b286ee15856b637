/*
 * Holds five lists of dialog text data: replace types, action values and three string lists. Copy
 * gives a new instance whose lists have the same elements but are separate, so adding to or
 * removing from the copy's lists leaves the source unchanged.
 */
using System.Collections.Generic;

public class AIDialogText
{
	public AIDialogText()
	{
	}

	public AIDialogText Copy()
	{
		return new AIDialogText
		{
			TRTs = new List<AIDialogManager.TEXT_REPLACE_TYPE>(this.TRTs),
			ActionValues = new List<int>(this.ActionValues),
			KeysText = new List<string>(this.KeysText),
			KeysTextRem = new List<string>(this.KeysTextRem),
			KeysTextRemName = new List<string>(this.KeysTextRemName)
		};
	}

	public List<AIDialogManager.TEXT_REPLACE_TYPE> TRTs = new List<AIDialogManager.TEXT_REPLACE_TYPE>();

	public List<int> ActionValues = new List<int>();

	public List<string> KeysText = new List<string>();

	public List<string> KeysTextRem = new List<string>();

	public List<string> KeysTextRemName = new List<string>();
}
