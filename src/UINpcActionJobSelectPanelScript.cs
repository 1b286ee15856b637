using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel over a clicked target that lists the jobs the selected colonist can do there
/// (NpcJobsSelectInfo fills it): the colonist's face, and one slot per job with the job's icon,
/// greyed when the job is not possible, and its message. A click on a possible job sends it.
/// The panel sits in world space and is moved onto the target with UpdatePosition.
/// </summary>
public class UINpcActionJobSelectPanelScript : MonoBehaviour
{
    [SerializeField] public UINpcFaceSetPanelScript UINpcFaceSetPanelScript;
    /// <summary>
    /// Slots, in the order of the job infos; the three lists belong together by index.
    /// </summary>
    [SerializeField] private List<UIButton> buttonsJobs = new List<UIButton>();
    [SerializeField] private List<Image> imagesJobs = new List<Image>();
    [SerializeField] private List<TextMeshProUGUI> textsJobs = new List<TextMeshProUGUI>();

    public bool IsActive;
    public Vector3 WorldPosition;
    public readonly List<JobSelectInfo> JobSelectInfos = new List<JobSelectInfo>();

    private void Awake()
    {
        for (int i = 0; i < buttonsJobs.Count; i++)
        {
            if (buttonsJobs[i] != null)
            {
                int index = i;
                buttonsJobs[i].ActionOnPointerClick = delegate (UIButton uiButton) { ButtonActionJob(index); };
            }
        }
    }

    public void SetActive(bool isActive)
    {
        IsActive = isActive;
        if (!isActive)
        {
            JobSelectInfos.Clear();
        }
        gameObject.SetActive(isActive);
    }

    public void UpdatePosition(Vector3 worldPosition)
    {
        WorldPosition = worldPosition;
        transform.position = worldPosition;
    }

    /// <summary>
    /// Shows one slot per job info; slots beyond the infos are hidden.
    /// </summary>
    public void UpdateFromJobInfos(List<JobSelectInfo> jobSelectInfos)
    {
        JobSelectInfos.Clear();
        JobSelectInfos.AddRange(jobSelectInfos);
        for (int i = 0; i < buttonsJobs.Count; i++)
        {
            bool isShown = i < JobSelectInfos.Count && JobSelectInfos[i] != null && !JobSelectInfos[i].IsNull;
            if (buttonsJobs[i] != null)
            {
                buttonsJobs[i].gameObject.SetActive(isShown);
            }
            if (!isShown)
            {
                continue;
            }
            JobSelectInfo info = JobSelectInfos[i];
            if (i < imagesJobs.Count && imagesJobs[i] != null)
            {
                imagesJobs[i].sprite = GetSprite(info);
            }
            if (i < textsJobs.Count && textsJobs[i] != null)
            {
                textsJobs[i].text = info.Msg;
            }
        }
    }

    private static Sprite GetSprite(JobSelectInfo info)
    {
        JobInfo jobInfo = info.JobInfo;
        if (jobInfo == null)
        {
            return null;
        }
        if (jobInfo.IsCustom)
        {
            return info.IsValid ? jobInfo.SpriteValid : jobInfo.SpriteInvalid;
        }
        NpcJobIconTypeInfo iconInfo = MainManager.NpcJobManager.GetJobTypeInfo(jobInfo.NpcJobIconType);
        return info.IsValid ? iconInfo.SpriteValid : iconInfo.SpriteInvalid;
    }

    /// <summary>
    /// Only possible jobs are sent, as the player's order to the colonist the list is for.
    /// </summary>
    public void ButtonActionJob(int index)
    {
        if (index >= JobSelectInfos.Count || !JobSelectInfos[index].IsValid)
        {
            return;
        }
        MainManager.NpcJobManager.SelectNpcJobFromUI(MainManager.NpcJobManager.NpcJobsSelectInfo.Npc, JobSelectInfos[index]);
        AudioKeys.Play("aui_ui_click00");
    }
}
