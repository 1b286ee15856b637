/*
 * Drives eye blinking on a face material by switching between two timer phases. In the waiting
 * phase, the timer's expiry swaps in the blink eye texture. In the blink phase, the second timer's
 * expiry swaps the open-eye texture back.
 */
using System;
using UnityEngine;

public class NpcFaceController
{
  public Texture TextureEyes;
  public Texture TextureEyesBlink;
  public Texture TextureBrowes;
  public bool IsBlinking;
  public bool IsEnabled = true;

  /// <summary>
  /// True while waiting for the next blink, false while a blink is showing.
  /// </summary>
  bool isToBlinking = true;
  public SyncTimerCoolDown syncTimerCDBlinkTo = new SyncTimerCoolDown(6f);
  public SyncTimerCoolDown syncTimerCDBlinkFrom = new SyncTimerCoolDown(0.1f);

  public NpcFaceController()
  {
  }

  public void UpdateNpcFaceController(MeshRenderer meshRendererFace) {
    if (!IsEnabled)
      return;

    if (isToBlinking) {
      syncTimerCDBlinkTo.Update(false);

      if (syncTimerCDBlinkTo.CheckWithReset()) {
        IsBlinking = true;

        isToBlinking = false;

        SetFace(meshRendererFace, IsBlinking);

        // Only the first wait uses the constructor value of 6; each later wait is drawn from the
        // range 4 to 6.5.
        syncTimerCDBlinkTo.MaxTime = UnityEngine.Random.Range(4f, 6.5f);
      }
    }
    else {
      syncTimerCDBlinkFrom.UpdateAsync();

      if (syncTimerCDBlinkFrom.CheckWithReset()) {
        IsBlinking = false;

        isToBlinking = true;

        SetFace(meshRendererFace, IsBlinking);
      }
    }
  }

  /// <summary>
  /// Accessing MeshRenderer.material gives this renderer its own material instance, so these
  /// textures affect this face only.
  /// </summary>
  public void SetFace(MeshRenderer meshRendererFace, bool isBlinking = false)
  {
    meshRendererFace.material.SetTexture("_TexEyes", isBlinking ? TextureEyesBlink : TextureEyes);
    meshRendererFace.material.SetTexture("_TexBrowes", TextureBrowes);
  }

  /// <summary>
  /// Shows open eyes right away but leaves the phase flag alone, so if this is disabled mid-blink
  /// and enabled again, updating resumes in the blink phase.
  /// </summary>
  public void EnableBlinking(MeshRenderer meshRendererFace, bool isEnabled) {
    IsEnabled = isEnabled;

    SetFace(meshRendererFace, false);
  }
}
