// Stand-in for the Unity engine (UnityEngine.UI): Selectable, the base of UI controls the player can use.
// Whether a control takes input follows its own interactable flag and the CanvasGroups above it, as in the engine.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        private bool isInteractable = true;

        public bool interactable
        {
            get { return isInteractable; }
            set { isInteractable = value; }
        }

        /// <summary>
        /// True when the control is interactable and no CanvasGroup on it or above it (up to one that ignores its
        /// parents) turns interaction off.
        /// </summary>
        public virtual bool IsInteractable()
        {
            if (!isInteractable)
            {
                return false;
            }
            Transform t = transform;
            while (t != null)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled)
                {
                    if (!group.interactable)
                    {
                        return false;
                    }
                    if (group.ignoreParentGroups)
                    {
                        break;
                    }
                }
                t = t.parent;
            }
            return true;
        }

        /// <summary>True when the control may react to the player now: active, enabled and interactable.</summary>
        protected bool CanReact()
        {
            return IsActive() && IsInteractable();
        }
    }
}
