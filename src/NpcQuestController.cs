/*
 * Tracks the quest offers an NPC holds. SetUpQuests picks one weighted entry, creates its AI quest
 * controller and keeps only that controller's ID as an option. It also restarts the accept timer.
 * Save and Load copy the key, the timer and the options to and from the save record.
 */
using System.Collections.Generic;
using UnityEngine;

public class NpcQuestController : MonoBehaviour
{
	public Npc Npc { get; private set; }

	public void Init(Npc npc)
	{
		this.Npc = npc;
	}

	/// <summary>
	/// Appends the saved options to the existing list instead of replacing it.
	/// </summary>
	public void Load(SaveNpcQuestController save)
	{
		this.QuestKey = save.QuestKey;
		this.NTTimerQuestAppect.Load(save.NTTimerQuestAppect);
		foreach (SaveNpcQuestOption saveOption in save.SaveNpcQuestOptions)
		{
			NpcQuestOption npcQuestOption = new NpcQuestOption();
			npcQuestOption.Load(saveOption);
			this.NpcQuestOptions.Add(npcQuestOption);
		}
	}

	public SaveNpcQuestController Save()
	{
		SaveNpcQuestController saveNpcQuestController = new SaveNpcQuestController();
		saveNpcQuestController.QuestKey = this.QuestKey;
		saveNpcQuestController.NTTimerQuestAppect = this.NTTimerQuestAppect.Save();
		foreach (NpcQuestOption npcQuestOption in this.NpcQuestOptions)
		{
			saveNpcQuestController.SaveNpcQuestOptions.Add(npcQuestOption.Save());
		}
		return saveNpcQuestController;
	}

	public void SetUpQuests(AINpcGroupQuestCreateInfo aiQuestCreateInfo, long timeStamp, int aiPlayerIDTarget)
	{
		if (aiQuestCreateInfo == null)
		{
			return;
		}
		// QuestAcceptTime is scaled by 1000 and truncated, so 30 gives 30000.
		this.NTTimerQuestAppect.ReInit(timeStamp, (long)(aiQuestCreateInfo.QuestAcceptTime * 1000f));
		// TChance is static and shared, so it is cleared before this NPC's entries are added.
		TChance.Clear();
		foreach (AINpcGroupQuestCreateInfoSingle aingroupQuestCreateInfoSingle in aiQuestCreateInfo.AINpcGroupQuestCreateInfosSingle)
		{
			TChance.AddTProbability(aingroupQuestCreateInfoSingle, aingroupQuestCreateInfoSingle.Probability);
		}
		TChance.Calculate();
		// With no entries, or none the chance table keeps, no quest is offered. The timer has
		// already been restarted by then.
		if (TChance.IsEmpty())
		{
			return;
		}
		AINpcGroupQuestCreateInfoSingle ainpcGroupQuestCreateInfoSingle = TChance.GetWithProbability() as AINpcGroupQuestCreateInfoSingle;
		AIQuestInfo aiquestInfo = AIQuestManager.GetAIQuestInfo(ainpcGroupQuestCreateInfoSingle.KeyQuest);
		if (aiquestInfo == null)
		{
			return;
		}
		AIQuestController aiquestController = AIQuestManager.CreateAIQuestController(aiquestInfo, ainpcGroupQuestCreateInfoSingle.AINpcGroupQuestOverrideValues, this.Npc, TRandom.GetRandomSeedNetwork(), aiPlayerIDTarget);
		if (aiquestController == null)
		{
			return;
		}
		// Each successful call adds one option and keeps any earlier ones.
		NpcQuestOption npcQuestOption = new NpcQuestOption();
		npcQuestOption.AIQuestControllerID = aiquestController.ID;
		this.NpcQuestOptions.Add(npcQuestOption);
	}

	/// <summary>
	/// Removes only the first option with a matching controller ID; an unknown ID leaves the list
	/// unchanged.
	/// </summary>
	public void RemoveNpcQuestOption(int id)
	{
		for (int i = 0; i < this.NpcQuestOptions.Count; i++)
		{
			if (this.NpcQuestOptions[i].AIQuestControllerID == id)
			{
				this.NpcQuestOptions.RemoveAt(i);
				break;
			}
		}
	}

	public bool IsHaveQuest()
	{
		return this.NpcQuestOptions.Count != 0;
	}

	public string QuestKey;

	public List<NpcQuestOption> NpcQuestOptions = new List<NpcQuestOption>();

	/// <summary>
	/// The initial duration is replaced by ReInit in SetUpQuests or by Load.
	/// </summary>
	public NTTimerExpire NTTimerQuestAppect = new NTTimerExpire(1440000L);
}
