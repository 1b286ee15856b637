// Stand-in for the Unity engine (UnityEngine): CanvasGroup, settings shared by a UI element and everything under it.
// alpha is kept between 0 and 1; interactable is honoured by Selectable controls below the group.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        private float groupAlpha = 1f;

        public float alpha
        {
            get { return groupAlpha; }
            set { groupAlpha = Mathf.Clamp01(value); }
        }

        public bool interactable { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
}
