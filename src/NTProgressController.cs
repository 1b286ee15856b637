using UnityEngine;

/// <summary>
/// Work progress on one thing (building, crafting, repairing, medicating, cutting a tree): the
/// work units it needs, the units done, and the rate of the worker connected right now. While a
/// worker is connected the progress grows with game time from TimeStampStart, so server and
/// clients compute the same value from the same time stamps without syncing every frame.
/// </summary>
public class NTProgressController
{
    /// <summary>
    /// Work units needed (seconds of work at rate 1).
    /// </summary>
    public float RequiredUnits;

    /// <summary>
    /// Units done up to TimeStampStart.
    /// </summary>
    public float AchievedUnits;

    /// <summary>
    /// Units per second the connected worker adds.
    /// </summary>
    public float CurrentWorkerUnits;

    /// <summary>
    /// Game time (ms) from which the connected worker's rate counts.
    /// </summary>
    public long TimeStampStart;

    public bool IsWorkerConnected;

    /// <summary>
    /// A new task of requiredUnits, nothing done yet, no worker.
    /// </summary>
    public void ReInit(float requiredUnits)
    {
        RequiredUnits = Mathf.Max(0f, requiredUnits);
        AchievedUnits = 0f;
        CurrentWorkerUnits = 0f;
        TimeStampStart = NTTimeManager.NTTimeGame;
        IsWorkerConnected = false;
    }

    /// <summary>
    /// Starts over on the same task: nothing done, no worker.
    /// </summary>
    public void FullReset()
    {
        AchievedUnits = 0f;
        CurrentWorkerUnits = 0f;
        TimeStampStart = NTTimeManager.NTTimeGame;
        IsWorkerConnected = false;
    }

    /// <summary>
    /// A new task of requiredUnits started at timeStamp (as synced from the server); the worker
    /// is dropped.
    /// </summary>
    public void ResetToValue(float requiredUnits, long timeStamp)
    {
        RequiredUnits = Mathf.Max(0f, requiredUnits);
        AchievedUnits = 0f;
        CurrentWorkerUnits = 0f;
        TimeStampStart = timeStamp;
        IsWorkerConnected = false;
    }

    /// <summary>
    /// Changes the units needed (e.g. a tree grew) and keeps the share already done.
    /// </summary>
    public void ChangeRequiredUnits(float requiredUnits)
    {
        requiredUnits = Mathf.Max(0f, requiredUnits);
        if (RequiredUnits > 0f)
        {
            AchievedUnits = AchievedUnits / RequiredUnits * requiredUnits;
        }
        RequiredUnits = requiredUnits;
    }

    /// <summary>
    /// Connects a worker adding unitsPerSecond from timeStamp on; work of a former worker up to
    /// then is kept.
    /// </summary>
    public void AddWorker(float unitsPerSecond, long timeStamp)
    {
        UpdateProgress(timeStamp);
        CurrentWorkerUnits = unitsPerSecond;
        IsWorkerConnected = true;
    }

    /// <summary>
    /// Disconnects the worker at timeStamp; the work done until then is kept.
    /// </summary>
    public void RemoveWorker(long timeStamp)
    {
        UpdateProgress(timeStamp);
        CurrentWorkerUnits = 0f;
        IsWorkerConnected = false;
    }

    /// <summary>
    /// Books the connected worker's work up to timeStamp into AchievedUnits.
    /// </summary>
    public void UpdateProgress(long timeStamp)
    {
        AchievedUnits = GetAchievedUnitsAt(timeStamp);
        TimeStampStart = timeStamp;
    }

    /// <summary>
    /// Adds units of work at once.
    /// </summary>
    public void AddUnits(float units)
    {
        AchievedUnits = Mathf.Clamp(AchievedUnits + units, 0f, RequiredUnits);
    }

    /// <summary>
    /// Units done at timeStamp, counting the connected worker, at most RequiredUnits.
    /// </summary>
    public float GetAchievedUnitsAt(long timeStamp)
    {
        float achieved = AchievedUnits;
        if (IsWorkerConnected && timeStamp > TimeStampStart)
        {
            achieved += CurrentWorkerUnits * ((timeStamp - TimeStampStart) / 1000f);
        }
        return Mathf.Clamp(achieved, 0f, RequiredUnits);
    }

    /// <summary>
    /// Share done now, 0..1; a task that needs nothing is done.
    /// </summary>
    public float GetProgressValue01()
    {
        if (RequiredUnits <= 0f)
        {
            return 1f;
        }
        return Mathf.Clamp01(GetAchievedUnitsAt(NTTimeManager.NTTimeGame) / RequiredUnits);
    }

    public bool IsFinished()
    {
        return GetAchievedUnitsAt(NTTimeManager.NTTimeGame) >= RequiredUnits;
    }

    public SaveNTProgressController Save()
    {
        return new SaveNTProgressController
        {
            RequiredUnits = RequiredUnits,
            AchievedUnits = AchievedUnits,
            CurrentWorkerUnits = CurrentWorkerUnits,
            TimeStampStart = TimeStampStart,
            IsWorkerConnected = IsWorkerConnected,
        };
    }

    public void Load(SaveNTProgressController save)
    {
        if (save == null)
        {
            return;
        }
        RequiredUnits = save.RequiredUnits;
        AchievedUnits = save.AchievedUnits;
        CurrentWorkerUnits = save.CurrentWorkerUnits;
        TimeStampStart = save.TimeStampStart;
        IsWorkerConnected = save.IsWorkerConnected;
    }
}
