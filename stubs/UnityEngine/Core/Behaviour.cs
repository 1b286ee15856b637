// Stand-in for the Unity engine (UnityEngine): Behaviour, a component that can be enabled and
// disabled. For MonoBehaviours a change fires OnEnable/OnDisable like Unity does.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb) LiveObjects.RefreshBehaviour(mb);
            }
        }

        public bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;
    }
}
