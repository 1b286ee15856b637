using UnityEngine;

/// <summary>
/// Makes the colonist portraits: the camera looks at the PassPortImageModel (posed and dressed by the
/// caller) and each CreateSprite renders it once into a square render texture, copies that into a new
/// texture and makes a sprite of it. Near shots frame the head, far shots the upper body.
/// </summary>
public class PassPortImageCamera : MonoBehaviour
{
    [SerializeField]
    private Camera cameraPassPort;
    [SerializeField]
    private PassPortImageModel passPortImageModel;

    [SerializeField]
    private int imageSize = 128;
    [SerializeField]
    private Vector3 localPositionNear = new Vector3(0.0f, 1.65f, 0.75f);
    [SerializeField]
    private Vector3 localPositionFar = new Vector3(0.0f, 1.45f, 1.6f);
    [SerializeField]
    private Color backgroundColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);

    private RenderTexture renderTexture;

    public PassPortImageModel PassPortImageModel { get { return passPortImageModel; } }

    /// <summary>
    /// Sets up the render texture; the camera only renders on demand (CreateSprite), not every frame.
    /// </summary>
    public void Init()
    {
        if (cameraPassPort == null)
        {
            cameraPassPort = GetComponent<Camera>();
        }
        if (renderTexture == null)
        {
            renderTexture = new RenderTexture(imageSize, imageSize, 24);
        }
        if (cameraPassPort != null)
        {
            cameraPassPort.enabled = false;
            cameraPassPort.backgroundColor = backgroundColor;
            cameraPassPort.targetTexture = renderTexture;
        }
    }

    /// <summary>
    /// Renders the model as it is now and puts a new sprite (with its own new texture) into sprite;
    /// the caller destroys old textures it no longer needs.
    /// </summary>
    public void CreateSprite(ref Sprite sprite, bool isFar)
    {
        if (renderTexture == null)
        {
            Init();
        }

        if (cameraPassPort != null)
        {
            cameraPassPort.transform.localPosition = isFar ? localPositionFar : localPositionNear;
            cameraPassPort.targetTexture = renderTexture;
            cameraPassPort.Render();
        }

        RenderTexture activeBefore = RenderTexture.active;
        RenderTexture.active = renderTexture;
        Texture2D texture = new Texture2D(imageSize, imageSize, TextureFormat.RGBA32, false);
        texture.ReadPixels(new Rect(0, 0, imageSize, imageSize), 0, 0);
        texture.Apply();
        RenderTexture.active = activeBefore;

        texture.name = isFar ? "PassPortFar" : "PassPort";
        sprite = Sprite.Create(texture, new Rect(0, 0, imageSize, imageSize), new Vector2(0.5f, 0.5f));
    }

    private void OnDestroy()
    {
        if (renderTexture != null)
        {
            renderTexture.Release();
            renderTexture = null;
        }
    }
}
