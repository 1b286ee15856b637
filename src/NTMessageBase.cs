using UnityEngine.Networking;

/// <summary>
/// Base of every network message of the game: NTMS_ messages go from the server to the clients,
/// NTMC_ messages from a client to the server. Each message writes its own fields in Serialize and
/// must read them back in Deserialize in exactly the same order and format.
/// </summary>
public abstract class NTMessageBase : MessageBase
{
    public abstract override void Serialize(NetworkWriter writer);

    public abstract override void Deserialize(NetworkReader reader);
}
