/*
 * Draws the food, sleep and mood bars of the creature the main player has selected. Update fetches
 * that creature's status controller and hands it to ReInitFromCreatureStatusController, which sets
 * the mood group's visibility and then updates food, sleep and mood in that order. The food and
 * sleep bars reserve the bottom BORDER fraction of the fill: a nonzero need fills from BORDER up
 * to 1, and a need at zero shrinks within 0 to BORDER by its "under" value. isEnabled, set from
 * outside through SetEnabled, chooses between the normal and disabled colour gradients.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class UICreatureFoodSleepPanelScript : MonoBehaviour
{
    [SerializeField]
    private Sprite spriteMoodGood;
    [SerializeField]
    private Sprite spriteMoodDefault;
    [SerializeField]
    private Sprite spriteMoodBad;

    [SerializeField]
    private Image imageIconFood;
    [SerializeField]
    private Image imageHealthFood;
    [SerializeField]
    private TextMeshProUGUI textFood;

    [SerializeField]
    private Image imageIconSleep;
    [SerializeField]
    private Image imageHealthSleep;
    [SerializeField]
    private TextMeshProUGUI textSleep;
    [SerializeField]
    private TextMeshProUGUI textOverSleep;

    [SerializeField]
    private TextMeshProUGUI textMood;
    [SerializeField]
    private Image imageBarMood;
    [SerializeField]
    private Image imageMood;
    [SerializeField]
    private CanvasGroup canvasGroupMood;

    [SerializeField]
    private Image imageMoodLocked;

    /// <summary>
    /// This defaults to false, so the bars use the disabled gradients until SetEnabled(true) is
    /// called.
    /// </summary>
    private bool isEnabled;

    /// <summary>
    /// These are public fields, so the inspector can override the 0.25 defaults.
    /// </summary>
    public float FOOD_BORDER = 0.25f;
    public float SLEEP_BORDER = 0.25f;
    public float MOOD_BORDER = 0.25f;

    
    public void ReInitFromCreatureStatusController(CreatureStatusController statusController)
    {
        // Without a food controller the method returns before anything is drawn, which leaves the
        // sleep and mood bars unchanged as well.
        if(statusController.StatusFoodController == null)
        {
            return;
        }

        // The mood group is fully visible only for an NpcStatusController; other creatures get
        // alpha 0. Their mood is still computed.
        canvasGroupMood.alpha = statusController is NpcStatusController ? 1 : 0;

        CalcualteFood(statusController);
        CalcualteSleep(statusController);
        CalcualteMood(statusController);

        if (imageMoodLocked != null)
        {
            imageMoodLocked.enabled = statusController.IsCaptive();
        }
    }

    /// <summary>
    /// Shows the creature the player selected, redrawn every frame as its needs change.
    /// </summary>
    private void Update()
    {
        Creature selected = MainManager.MainPlayer == null ? null : MainManager.MainPlayer.PlayerNpcController.CurrentCreature;
        if (selected != null)
        {
            ReInitFromCreatureStatusController(Creature.TryGetStatusControllerOfCreature(selected));
        }
    }

    public void SetEnabled(bool isEnabled)
    {
        this.isEnabled = isEnabled;
    }

    private void CalcualteFood(CreatureStatusController statusController)
    {
        float value01 = statusController.StatusFoodController.GetRightMappedValue01();
        float underValue01 = statusController.StatusFoodController.GetUnderFoodValue01();

        // For a nonzero need, value01 = 0.5 with border 0.25 gives a fill of 0.25 + 0.5 × 0.75 =
        // 0.625 and the text "50%".
        if (value01 != 0)
        {
            if (textFood != null)
            {
                textFood.text = (int)Mathf.Round(value01 * 100) + "%";
            }

            imageHealthFood.fillAmount = FOOD_BORDER + (value01 * (1 - FOOD_BORDER));
            imageHealthFood.color = isEnabled ? MainManager.Constants.GRADIENT_FOOD_CONTROLLER.Evaluate(value01) : MainManager.Constants.GRADIENT_FOOD_CONTROLLER_DISABLED.Evaluate(value01);
        }
        else
        {
            if (textFood != null)
            {
                textFood.text = "!";
            }
            imageHealthFood.color = isEnabled ? MainManager.Constants.GRADIENT_FOOD_CONTROLLER.Evaluate(0) : MainManager.Constants.GRADIENT_FOOD_CONTROLLER_DISABLED.Evaluate(0);
            // At zero, the fill comes from the under value inside the border band; under 0.4 gives
            // 0.4 × 0.25 = 0.1. The colour is taken from the gradient start.
            imageHealthFood.fillAmount = (underValue01 * (FOOD_BORDER));
        }
        // The clamp keeps the fill at or above 0.01, so the bar never drops to exactly zero.
        imageHealthFood.fillAmount = Mathf.Clamp(imageHealthFood.fillAmount, 0.01f, 1);
    }


    private void CalcualteSleep(CreatureStatusController statusController)
    {
        float value01 = statusController.StatusSleepController.GetRightMappedValue01();
        float underValue01 = statusController.StatusSleepController.GetUnderSleepValue01();
        float overValue01 = statusController.StatusSleepController.GetOverSleepValue01();

        if (value01 != 0)
        {
            if (textSleep != null)
            {

                // Any oversleep replaces the percentage with "++", while the bar itself still
                // follows value01.
                if (overValue01 != 0)
                {
                    textSleep.text = "++";
                }
                else
                {
                    textSleep.text = (int)Mathf.Round(value01 * 100) + "%";
                }
            }

            imageHealthSleep.fillAmount = SLEEP_BORDER + (value01 * (1 - SLEEP_BORDER));
            // Sleep reuses the food gradients.
            imageHealthSleep.color = isEnabled ? MainManager.Constants.GRADIENT_FOOD_CONTROLLER.Evaluate(value01) : MainManager.Constants.GRADIENT_FOOD_CONTROLLER_DISABLED.Evaluate(value01);
        }
        else
        {
            if (textSleep != null)
            {
                textSleep.text = "!";
            }
            imageHealthSleep.color = isEnabled ? MainManager.Constants.GRADIENT_FOOD_CONTROLLER.Evaluate(0) : MainManager.Constants.GRADIENT_FOOD_CONTROLLER_DISABLED.Evaluate(0);
            imageHealthSleep.fillAmount = (underValue01 * (SLEEP_BORDER));
        }

        imageHealthSleep.fillAmount = Mathf.Clamp(imageHealthSleep.fillAmount, 0.01f, 1);

        if (textOverSleep != null)
        {
            // Below 0.2 oversleep, no marks are shown. Otherwise n = 1 + (int)(over × 3), clamped
            // to 1..3. For example, 0.2 gives "+", 0.5 gives "++", 0.7 gives "+++", and 1.0 gives
            // 4, which is clamped to "+++".
            if (overValue01 < 0.2f)
            {
                textOverSleep.text = string.Empty;
            }
            else
            {
                int n = 1;
                n += (int)(overValue01 * 3);
                n = Mathf.Clamp(n, 1, 3);
                textOverSleep.text = string.Empty;
                for (int i = 0; i < n; i++)
                {
                    textOverSleep.text += "+";
                }
            }
        }
    }

    private void CalcualteMood(CreatureStatusController statusController)
    {
        float value01 = statusController.StatusMoodController.GetValue01();

        if (textMood != null)
        {
            textMood.text = (int)Mathf.Round(value01 * 100) + "%";
        }
        // The colour input is (v − border) / (1 − border), clamped to 0..1. With border 0.25, v =
        // 0.25 maps to 0 and v = 0.625 maps to 0.5, and anything below the border maps to 0.
        imageBarMood.color = isEnabled ? MainManager.Constants.GRADIENT_FOOD_CONTROLLER.Evaluate(Mathf.Clamp01((value01 - MOOD_BORDER) / (1 - MOOD_BORDER))) : MainManager.Constants.GRADIENT_FOOD_CONTROLLER_DISABLED.Evaluate(Mathf.Clamp01((value01 - MOOD_BORDER) / (1 - MOOD_BORDER)));
        // Unlike food and sleep, the mood fill is the raw value, with no border band.
        imageBarMood.fillAmount = value01;

        imageBarMood.fillAmount = Mathf.Clamp(imageBarMood.fillAmount, 0.01f, 1);

        // A value below MOOD_BORDER shows the bad face, a value below 0.35 shows the default face,
        // and anything higher shows the good face. With border 0.25, a mood of 0.3 shows the
        // default face; a border of 0.35 or higher leaves the default face unreachable.
        if (value01 < MOOD_BORDER)
        {
            imageMood.sprite = spriteMoodBad;
        }
        else if (value01 < 0.35f)
        {
            imageMood.sprite = spriteMoodDefault;
        }
        else
        {
            imageMood.sprite = spriteMoodGood;
        }
    }
}
