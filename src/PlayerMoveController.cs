using UnityEngine;

/// <summary>
/// Moves the player's camera rig over the world. The rig is the player's own transform (the main
/// camera hangs below it, and its position and rotation are what the other players are sent). Keys W/A/S/D move the pivot along the view, Q/E turn it, and
/// LeftShift moves faster. After every move the terrain near the pivot is made visible and the
/// trees near it turn see-through.
/// </summary>
public class PlayerMoveController : MonoBehaviour
{
    public const float MOVE_SPEED = 20f;
    public const float MOVE_SPEED_FAST_FACTOR = 3f;
    public const float ROTATE_SPEED = 90f;

    public Player Player;

    /// <summary>
    /// A point of the world the view can be brought back to (SetParent, FocusParent).
    /// </summary>
    public Vector3 ParentPosition;

    private bool isCamSaved;
    private Vector3 savedPosition;
    private Quaternion savedRotation;

    public void Init(Player player)
    {
        Player = player;
        ParentPosition = player.transform.position;
        isCamSaved = false;
        OnMoved();
    }

    private void Update()
    {
        if (Player == null)
        {
            return;
        }
        float speed = MOVE_SPEED * (Input.GetKey(KeyCode.LeftShift) ? MOVE_SPEED_FAST_FACTOR : 1f) * Time.deltaTime;
        Vector3 forward = Player.transform.forward;
        forward.y = 0f;
        forward = forward.sqrMagnitude > 0f ? forward.normalized : Vector3.forward;
        Vector3 right = new Vector3(forward.z, 0f, -forward.x);

        Vector3 move = Vector3.zero;
        if (Input.GetKey(KeyCode.W)) { move += forward; }
        if (Input.GetKey(KeyCode.S)) { move -= forward; }
        if (Input.GetKey(KeyCode.D)) { move += right; }
        if (Input.GetKey(KeyCode.A)) { move -= right; }

        float turn = 0f;
        if (Input.GetKey(KeyCode.E)) { turn += ROTATE_SPEED * Time.deltaTime; }
        if (Input.GetKey(KeyCode.Q)) { turn -= ROTATE_SPEED * Time.deltaTime; }

        if (move == Vector3.zero && turn == 0f)
        {
            return;
        }
        if (turn != 0f)
        {
            Player.transform.rotation = Quaternion.Euler(0f, turn, 0f) * Player.transform.rotation;
        }
        if (move != Vector3.zero)
        {
            Player.transform.position = Player.transform.position + move * speed;
        }
        OnMoved();
    }

    /// <summary>
    /// Puts the pivot on the position; the view rotation stays.
    /// </summary>
    public void JumpToPosition(Vector3 position)
    {
        Player.transform.position = position;
        OnMoved();
    }

    /// <summary>
    /// Sets the point FocusParent brings the view back to.
    /// </summary>
    public void SetParent(Vector3 position)
    {
        ParentPosition = position;
    }

    public void FocusParent()
    {
        JumpToPosition(ParentPosition);
    }

    /// <summary>
    /// Remembers where the view is and where it looks, for LoadCam.
    /// </summary>
    public void SaveCam()
    {
        savedPosition = Player.transform.position;
        savedRotation = Player.transform.rotation;
        isCamSaved = true;
    }

    /// <summary>
    /// Goes back to the view SaveCam remembered; nothing happens before the first SaveCam.
    /// </summary>
    public void LoadCam()
    {
        if (!isCamSaved)
        {
            return;
        }
        Player.transform.rotation = savedRotation;
        JumpToPosition(savedPosition);
    }

    private void OnMoved()
    {
        if (MainManager.TerrainManager == null || MainManager.TerrainManager.TerrainChunks3Y == null)
        {
            return;
        }
        MainManager.TerrainManager.SetTerrainChunkPlantVisibleFromMainPlayer(Player);
        if (MainManager.TerrainManager.TerrainTreeTransparentManager != null)
        {
            MainManager.TerrainManager.TerrainTreeTransparentManager.SetUp(Player);
        }
    }
}
