// Stand-in for the Unity engine's networking (UnityEngine.Networking, UNet): MessageBase, the base of
// every message object. A message writes its own fields in Serialize and reads them back, in the
// same order, in Deserialize; the framing (size and type) is added by NetworkConnection.
namespace UnityEngine.Networking
{
    public abstract class MessageBase
    {
        public virtual void Deserialize(NetworkReader reader)
        {
        }

        public virtual void Serialize(NetworkWriter writer)
        {
        }
    }
}
