/// <summary>
/// Holds only the ID of a quest controller, copied as-is to and from its save record.
/// </summary>
public class NpcQuestOption
{
	public SaveNpcQuestOption Save()
	{
		return new SaveNpcQuestOption
		{
			AIQuestControllerID = this.AIQuestControllerID
		};
	}

	public void Load(SaveNpcQuestOption save)
	{
		this.AIQuestControllerID = save.AIQuestControllerID;
	}

	public int AIQuestControllerID;
}
