// Stand-in for the Unity engine (UnityEngine.EventSystems): BaseEventData, what every UI event carries.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        /// <summary>Set by a handler that has dealt with the event.</summary>
        public bool used { get; private set; }

        public void Use()
        {
            used = true;
        }

        public void Reset()
        {
            used = false;
        }
    }
}
