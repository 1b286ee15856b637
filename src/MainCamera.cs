using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's view camera. MainManager parents it to the player's camera target (LinkMainCamera)
/// and, once loading is done, calls SetAll to apply the graphics options of Settings: anti-aliasing,
/// shadows, vertical sync and the post-processing profile (tone mapping, exposure, colour grading,
/// depth of field, clouds). The values in effect stay readable here.
/// </summary>
public class MainCamera : MonoBehaviour
{
    [SerializeField]
    private Camera cameraMain;

    public Camera Camera { get { return cameraMain; } }

    #region Applied settings
    /// <summary>MSAA samples from Settings.MXAA (0 off, 1: 2x, 2: 4x, 3: 8x).</summary>
    public int MSAASamples { get; private set; }
    public bool IsFXAA { get; private set; }

    public bool IsShadows { get; private set; }
    /// <summary>Shadow map size from Settings.SHADOWS_RES (0: 512 ... 3: 4096).</summary>
    public int ShadowResolution { get; private set; }
    /// <summary>Shadow cascades from Settings.SHADOWS_CAS (0: 1, 1: 2, 2: 4).</summary>
    public int ShadowCascades { get; private set; }
    public float ShadowDistance { get; private set; }

    public bool IsVSync { get; private set; }

    /// <summary>Post-processing entries picked by index from the Settings lists; null when off.</summary>
    public Settings.GraphicsToneMappingContainer ToneMapping { get; private set; }
    public Settings.GraphicsColorGradiendContainer ColorExposure { get; private set; }
    public Settings.GraphicsColorGradiendContainer ColorGrading { get; private set; }

    public bool IsDepthOfField { get; private set; }
    public float DepthOfFieldValue { get; private set; }

    public bool IsClouds { get; private set; }
    #endregion

    private void Awake()
    {
        if (cameraMain == null)
        {
            cameraMain = GetComponent<Camera>();
        }
    }

    /// <summary>
    /// Applies every graphics option of Settings at once (after loading and whenever they change).
    /// </summary>
    public void SetAll()
    {
        SetAntiAliasing();
        SetShadows();
        IsVSync = Settings.VSYNC > 0;
        SetPostProcessing();
        IsClouds = Settings.CLOUDS > 0;
    }

    private void SetAntiAliasing()
    {
        int mxaa = Mathf.Clamp(Settings.MXAA, 0, 3);
        MSAASamples = mxaa == 0 ? 0 : (1 << mxaa);
        IsFXAA = Settings.FXAA > 0;
    }

    private void SetShadows()
    {
        IsShadows = Settings.SHADOWS_ON > 0;
        ShadowResolution = 512 << Mathf.Clamp(Settings.SHADOWS_RES, 0, 3);
        ShadowCascades = 1 << Mathf.Clamp(Settings.SHADOWS_CAS, 0, 2);
        ShadowDistance = IsShadows ? Mathf.Max(0.0f, Settings.SHADOW_DISTANCE) : 0.0f;
        if (cameraMain != null && cameraMain.farClipPlane < ShadowDistance)
        {
            ShadowDistance = cameraMain.farClipPlane;
        }
    }

    private void SetPostProcessing()
    {
        ToneMapping = GetAt(Settings.GraphicsToneMappingContainers, Settings.TONEMAPPING);
        ColorExposure = GetAt(Settings.GraphicsColorGradiendContainersExposure, Settings.COLOREXPOSURE);
        ColorGrading = GetAt(Settings.GraphicsColorGradiendContainers, Settings.COLORGRADING);
        IsDepthOfField = Settings.DEPTHOFFIELD > 0;
        DepthOfFieldValue = IsDepthOfField ? Mathf.Clamp01(Settings.DEPTHOFFIELD_VALUE) : 0.0f;
    }

    /// <summary>
    /// The entry at index; an index past the end takes the last entry, a negative index or an empty
    /// list gives null (effect off).
    /// </summary>
    private static T GetAt<T>(List<T> list, int index) where T : class
    {
        if (list == null || list.Count == 0 || index < 0)
        {
            return null;
        }
        return list[Mathf.Min(index, list.Count - 1)];
    }
}
