using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Schedule section of a colonist's top row: one image per hour of the day, coloured by what the
/// colonist's day plan has it do in that hour.
/// </summary>
public class UITopNpcSectionSchedulePanelScript : MonoBehaviour
{
    /// <summary>
    /// One image per hour, from hour 0.
    /// </summary>
    [SerializeField] private List<Image> imagesHours = new List<Image>();
    [SerializeField] private Color colorWork = Color.white;
    [SerializeField] private Color colorFreeTime = Color.white;
    [SerializeField] private Color colorSleep = Color.white;

    /// <summary>
    /// One in-game hour in game milliseconds, as NTTimeManager counts them.
    /// </summary>
    private const long TIME_HOUR = 60000L;

    public Npc Npc;

    public void ReInit(Npc npc)
    {
        Npc = npc;
        StatusScheduleController schedule = npc.NpcStatusController.StatusScheduleController;
        for (int i = 0; i < imagesHours.Count && i < StatusScheduleController.HOURS_PER_DAY; i++)
        {
            if (imagesHours[i] != null)
            {
                imagesHours[i].color = GetColor(schedule.GetHourTypeAtTimeStamp(i * TIME_HOUR));
            }
        }
    }

    private Color GetColor(StatusScheduleController.HOUR_TYPE hourType)
    {
        switch (hourType)
        {
            case StatusScheduleController.HOUR_TYPE.FREETIME:
                return colorFreeTime;
            case StatusScheduleController.HOUR_TYPE.SLEEP:
                return colorSleep;
            default:
                return colorWork;
        }
    }
}
