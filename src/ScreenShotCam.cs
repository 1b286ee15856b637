using UnityEngine;

/// <summary>
/// Takes the picture stored with a save file (SaveHead.ImageSave): it renders what the main camera
/// sees, from the main camera's position and rotation, into a small render texture and returns it as
/// a texture.
/// </summary>
public class ScreenShotCam : MonoBehaviour
{
    [SerializeField]
    private Camera cameraShot;

    [SerializeField]
    private int widthSave = 320;
    [SerializeField]
    private int heightSave = 180;

    /// <summary>
    /// A new RGB texture of widthSave x heightSave with the current view; the caller owns it.
    /// </summary>
    public Texture2D TakeShotTexSave()
    {
        if (cameraShot == null)
        {
            cameraShot = GetComponent<Camera>();
        }

        RenderTexture renderTexture = new RenderTexture(widthSave, heightSave, 24);

        if (cameraShot != null)
        {
            if (MainManager.MainCamera != null)
            {
                cameraShot.transform.position = MainManager.MainCamera.transform.position;
                cameraShot.transform.rotation = MainManager.MainCamera.transform.rotation;
            }
            cameraShot.targetTexture = renderTexture;
            cameraShot.Render();
            cameraShot.targetTexture = null;
        }

        RenderTexture activeBefore = RenderTexture.active;
        RenderTexture.active = renderTexture;
        Texture2D texture = new Texture2D(widthSave, heightSave, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, widthSave, heightSave), 0, 0);
        texture.Apply();
        RenderTexture.active = activeBefore;

        renderTexture.Release();
        Destroy(renderTexture);

        return texture;
    }
}
