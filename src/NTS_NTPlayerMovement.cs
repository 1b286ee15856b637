using UnityEngine;

public struct NTS_NTPlayerMovement {
    public int ClientID;    // default has primary owner dummy ID (-1).

    // after transformation, the data flows into the local player. Make sure that is set fine. Also the orbiting camera is attached to the player, 
    // so that network objects can be created not attached to local camera, but they can be attached on client.
    public Vector3 Position;
    public Quaternion Rotation;

    public static NTS_NTPlayerMovement ConvertFrom(Player player)
    {
        return new NTS_NTPlayerMovement()
        {
            ClientID = NTSettings.MAIN_OWNER_ID,
            Position = player.transform.position,
            Rotation = player.transform.rotation
        };
    }
}
