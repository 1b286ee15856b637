using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A particle effect (muzzle flash, smoke, dust) as the game drives it: playing or stopped, shown
/// or hidden (by its renderers), run at the game speed, and how long it has played so a loaded
/// game resumes it where it was.
/// </summary>
public class TParticleSystem : MonoBehaviour
{
    /// <summary>
    /// Seconds one run lasts at speed 1; a looping effect keeps playing past it.
    /// </summary>
    [SerializeField]
    public float Duration = 1f;

    [SerializeField]
    public bool IsLooping = false;

    [SerializeField]
    public bool IsPlayOnInit = false;

    public bool IsPlaying { get; private set; }
    public bool IsVisible { get; private set; } = true;
    public float SimulationSpeed { get; private set; } = 1f;

    /// <summary>
    /// Seconds of simulated time since the last Play.
    /// </summary>
    public float PlayTime { get; private set; }

    private readonly List<Renderer> renderers = new List<Renderer>();
    private bool isInit;

    /// <summary>
    /// Collects the renderers of the effect and starts it stopped (or playing if set so).
    /// </summary>
    public void Init()
    {
        renderers.Clear();
        renderers.AddRange(GetComponentsInChildren<Renderer>(true));
        isInit = true;
        SimulationSpeed = NTTimeManager.SPEED_MODIFIER;
        PlayTime = 0f;
        IsPlaying = false;
        if (IsPlayOnInit)
        {
            Play();
        }
        ApplyRenderers();
    }

    public void Play()
    {
        IsPlaying = true;
        PlayTime = 0f;
        ApplyRenderers();
    }

    public void Stop()
    {
        IsPlaying = false;
        ApplyRenderers();
    }

    /// <summary>
    /// Restarts the effect from the beginning.
    /// </summary>
    public void StopStart()
    {
        Stop();
        Play();
    }

    /// <summary>
    /// The game speed (0 pauses the effect where it is).
    /// </summary>
    public void SetSimulationSpeed(float speed)
    {
        SimulationSpeed = Mathf.Max(0f, speed);
    }

    public void SetVisible(bool isVisible)
    {
        IsVisible = isVisible;
        ApplyRenderers();
    }

    private void Update()
    {
        if (!IsPlaying)
        {
            return;
        }
        PlayTime += Time.deltaTime * SimulationSpeed;
        if (!IsLooping && PlayTime >= Duration)
        {
            Stop();
        }
    }

    private void ApplyRenderers()
    {
        if (!isInit)
        {
            return;
        }
        bool isShown = IsVisible && IsPlaying;
        for (int i = 0; i < renderers.Count; i++)
        {
            if (renderers[i] != null)
            {
                renderers[i].enabled = isShown;
            }
        }
    }

    /// <summary>
    /// The state to save; isStopped saves it as stopped whatever it does now.
    /// </summary>
    public SaveTParticleSystem Save(bool isStopped)
    {
        return new SaveTParticleSystem
        {
            IsPlaying = !isStopped && IsPlaying,
            PlayTime = PlayTime,
            IsVisible = IsVisible,
        };
    }

    public void Load(SaveTParticleSystem save)
    {
        if (save == null)
        {
            return;
        }
        IsVisible = save.IsVisible;
        IsPlaying = save.IsPlaying;
        PlayTime = save.PlayTime;
        ApplyRenderers();
    }
}
