/// <summary>
/// Why a job ended. The instances live in JobBase (JOB_FINISHREASON_*); their index is what goes
/// over the network (NTS_CreatureJobNpcInit.LastFinishReason) and is turned back into the same
/// instance with JobBase.GetJobFinishReasonOfIndex.
/// </summary>
public class JobFinishReason
{
	public readonly byte Index;

	public readonly string Name;

	public JobFinishReason(byte index, string name)
	{
		this.Index = index;
		this.Name = name;
	}

	public override string ToString()
	{
		return this.Name;
	}
}
