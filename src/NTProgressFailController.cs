using UnityEngine;

/// <summary>
/// Chance that a piece of work (building a planned build component) fails, kept next to its
/// NTProgressController. CurrentFailChance is the chance carried by the work done so far; a worker
/// taking over the rest brings its own fail factor, and GetFailValueMapped weighs both by the
/// share of the work each does. Saved with its build component and reset when the work starts over
/// after a fail.
/// </summary>
public class NTProgressFailController
{
    /// <summary>
    /// Chance (0..1) that the work fails, from the work done so far (synced with the progress).
    /// </summary>
    public float CurrentFailChance;

    /// <summary>
    /// The fail chance of the whole work if a worker with npcFailFactor does what is left: the
    /// share already done keeps CurrentFailChance, the share left counts with npcFailFactor.
    /// </summary>
    public float GetFailValueMapped(NTProgressController ntProgressController, float npcFailFactor)
    {
        float done01 = ntProgressController == null ? 0f : Mathf.Clamp01(ntProgressController.GetProgressValue01());
        float failChance = CurrentFailChance * done01 + Mathf.Clamp01(npcFailFactor) * (1f - done01);
        return Mathf.Clamp01(failChance);
    }

    /// <summary>
    /// The work starts over: no fail chance carried.
    /// </summary>
    public void FullReset()
    {
        CurrentFailChance = 0f;
    }

    public SaveNTProgressFailController Save()
    {
        return new SaveNTProgressFailController
        {
            CurrentFailChance = CurrentFailChance,
        };
    }

    public void Load(SaveNTProgressFailController save)
    {
        if (save == null)
        {
            FullReset();
            return;
        }
        CurrentFailChance = Mathf.Clamp01(save.CurrentFailChance);
    }
}
