/// <summary>
/// Drives one kind of timed work of a creature (running, consuming, medicating, construction)
/// on an NTProgressController: the job hands it the controller each update, the module books the
/// connected worker's progress up to the given game time and tells whether the work is done.
/// UpdateController advances it on game time every frame and lets go of a controller whose
/// worker left or whose work is done; Clear lets go when the job ends.
/// </summary>
public class NpcAttributeSpeedModule
{
	public NpcAttributeSpeedModule()
	{
	}

	/// <summary>
	/// Controller the module drives now; null when no work runs.
	/// </summary>
	public NTProgressController CurrentNTProgressController { get; private set; }

	/// <summary>
	/// Game time (ms) of the last update.
	/// </summary>
	public long TimeStampLastUpdate { get; private set; }

	public bool IsActive
	{
		get
		{
			return this.CurrentNTProgressController != null;
		}
	}

	/// <summary>
	/// Server side: books the work up to timeStamp into the controller; true when it is done.
	/// </summary>
	public bool UpdateProgressServer(NTProgressController ntProgressController, long timeStamp)
	{
		if (ntProgressController == null)
		{
			return false;
		}
		this.CurrentNTProgressController = ntProgressController;
		this.TimeStampLastUpdate = timeStamp;
		ntProgressController.UpdateProgress(timeStamp);
		return ntProgressController.GetAchievedUnitsAt(timeStamp) >= ntProgressController.RequiredUnits;
	}

	/// <summary>
	/// Client side: follows the same work between the server's syncs; the server decides when
	/// it is done.
	/// </summary>
	public void UpdateProgressClient(NTProgressController ntProgressController, long timeStamp)
	{
		if (ntProgressController == null)
		{
			return;
		}
		this.CurrentNTProgressController = ntProgressController;
		this.TimeStampLastUpdate = timeStamp;
		ntProgressController.UpdateProgress(timeStamp);
	}

	/// <summary>
	/// Runs every frame on game time: drops the controller once its worker left or the work is
	/// done.
	/// </summary>
	public void UpdateController(long timeStamp)
	{
		if (this.CurrentNTProgressController == null)
		{
			return;
		}
		if (!this.CurrentNTProgressController.IsWorkerConnected || this.CurrentNTProgressController.GetAchievedUnitsAt(timeStamp) >= this.CurrentNTProgressController.RequiredUnits)
		{
			this.CurrentNTProgressController = null;
		}
	}

	/// <summary>
	/// The job ended: the module drives nothing any more.
	/// </summary>
	public void Clear()
	{
		this.CurrentNTProgressController = null;
	}

	/// <summary>
	/// The controller belongs to the work's owner and is saved there, so the save holds nothing
	/// of the module's own.
	/// </summary>
	public SaveNpcAttributeSpeedModule Save()
	{
		return new SaveNpcAttributeSpeedModule();
	}

	/// <summary>
	/// A loaded module drives nothing until its job hands it the controller again.
	/// </summary>
	public void Load(SaveNpcAttributeSpeedModule save)
	{
		this.Clear();
	}
}
