using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screen shown while a world is created, loaded or left. It fades in over the UI, shows a
/// message with a progress bar and a turning icon, and fades out again. The load manager starts a
/// fade and waits on LoadState or ExitState: LOADINIG once the screen covers everything, NULL once
/// it is gone again.
/// </summary>
public class UILoadingScreenPanelScript : MonoBehaviour
{
    public enum LOAD_STATE { NULL, FADE_IN, LOADINIG, FADE_OUT }
    public enum EXIT_STATE { NULL, FADE_IN, LOADINIG, FADE_OUT }

    [SerializeField] private CanvasGroup canvasGroup = null;
    [SerializeField] private TextMeshProUGUI textMsg = null;
    [SerializeField] private Image imageLoadBar = null;
    [SerializeField] private RectTransform rectTransformRotation = null;
    [SerializeField] private Color colorLoadBarWorld = Color.white;
    [SerializeField] private Color colorLoadBarData = Color.white;
    /// <summary>
    /// Alpha change per second; 4 fades in a quarter of a second.
    /// </summary>
    [SerializeField] private float fadeSpeed = 4.0f;
    /// <summary>
    /// Degrees per second the loading icon turns.
    /// </summary>
    [SerializeField] private float rotationSpeed = 180.0f;

    public LOAD_STATE LoadState = LOAD_STATE.NULL;
    public EXIT_STATE ExitState = EXIT_STATE.NULL;
    public bool UpdateRotation = false;

    public float LoadBorderMin = 0f;
    public float LoadBorderMax = 1f;
    public float CurrentValue = 0f;

    private float currentAlpha = 0f;

    // -------------------------------------
    // Fades
    // -------------------------------------
    public void StartLoadScreen()
    {
        LoadState = LOAD_STATE.FADE_IN;
        Show();
    }

    public void FinishLoadScreen()
    {
        LoadState = LOAD_STATE.FADE_OUT;
    }

    public void StartExitScreen()
    {
        ExitState = EXIT_STATE.FADE_IN;
        Show();
    }

    public void FinishExitScreen()
    {
        ExitState = EXIT_STATE.FADE_OUT;
    }

    private void Show()
    {
        gameObject.SetActive(true);
        ApplyAlpha();
    }

    private void Update()
    {
        bool isFadeIn = LoadState == LOAD_STATE.FADE_IN || ExitState == EXIT_STATE.FADE_IN;
        bool isFadeOut = LoadState == LOAD_STATE.FADE_OUT || ExitState == EXIT_STATE.FADE_OUT;

        if (isFadeIn)
        {
            currentAlpha = Mathf.Clamp01(currentAlpha + Time.deltaTime * fadeSpeed);
            if (currentAlpha >= 1f)
            {
                if (LoadState == LOAD_STATE.FADE_IN) { LoadState = LOAD_STATE.LOADINIG; }
                if (ExitState == EXIT_STATE.FADE_IN) { ExitState = EXIT_STATE.LOADINIG; }
            }
            ApplyAlpha();
        }
        else if (isFadeOut)
        {
            currentAlpha = Mathf.Clamp01(currentAlpha - Time.deltaTime * fadeSpeed);
            if (currentAlpha <= 0f)
            {
                if (LoadState == LOAD_STATE.FADE_OUT) { LoadState = LOAD_STATE.NULL; }
                if (ExitState == EXIT_STATE.FADE_OUT) { ExitState = EXIT_STATE.NULL; }
            }
            ApplyAlpha();
            // Once fully faded out the screen is switched off, so it takes no more pointer input.
            if (LoadState == LOAD_STATE.NULL && ExitState == EXIT_STATE.NULL)
            {
                gameObject.SetActive(false);
            }
        }

        if (UpdateRotation && rectTransformRotation != null)
        {
            rectTransformRotation.Rotate(new Vector3(0f, 0f, -rotationSpeed * Time.deltaTime));
        }
    }

    private void ApplyAlpha()
    {
        if (canvasGroup != null)
        {
            canvasGroup.alpha = currentAlpha;
        }
    }

    // -------------------------------------
    // Progress
    // -------------------------------------
    /// <summary>
    /// Limits the bar to a part of the whole, e.g. (0.8, 1) for the last steps of building a world;
    /// the current value is clamped into it at once.
    /// </summary>
    public void SetUpLoadBorders(float min, float max)
    {
        LoadBorderMin = Mathf.Min(min, max);
        LoadBorderMax = Mathf.Max(min, max);
        SetValue(CurrentValue);
    }

    /// <summary>
    /// Shows msg; a value of 0 to 1 also moves the bar, clamped into the load borders. Without a
    /// value (or with a negative one) the bar stays where it is.
    /// </summary>
    public void UpdateTextt(string msg, float value = -1f)
    {
        if (textMsg != null)
        {
            textMsg.text = msg;
        }
        if (value >= 0f)
        {
            SetValue(value);
        }
    }

    /// <summary>
    /// One bar colour while the world itself is built or read, another while data is exchanged.
    /// </summary>
    public void SetLoadBarColor(bool isLoadWorld)
    {
        if (imageLoadBar != null)
        {
            imageLoadBar.color = isLoadWorld ? colorLoadBarWorld : colorLoadBarData;
        }
    }

    private void SetValue(float value)
    {
        CurrentValue = Mathf.Clamp(value, LoadBorderMin, LoadBorderMax);
        if (imageLoadBar != null)
        {
            imageLoadBar.fillAmount = CurrentValue;
        }
    }
}
