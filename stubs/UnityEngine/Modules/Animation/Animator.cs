// Stand-in for the Unity engine (UnityEngine): Animator. There is no controller asset, so the
// Animator keeps what is set on it: parameters (made on first Set, in that order), layers and their
// weights (a layer is made when first named; layer 0 always weighs 1), and per layer the state
// played by Play/CrossFade with its normalized time and any cross-fade in progress. Every layer
// starts in an unnamed default state (""). Each state plays a clip of its own name, 1 second long.
// Time only moves on Update(deltaTime); triggers stay set (there are no transitions to consume them).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private const float ClipLength = 1f;

        private readonly List<Layer> layers = new List<Layer> { new Layer("Base Layer") };
        private readonly List<AnimatorControllerParameter> parameterList = new List<AnimatorControllerParameter>();
        private readonly Dictionary<string, ParameterValue> values = new Dictionary<string, ParameterValue>();
        private readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        public int layerCount => layers.Count;

        public int parameterCount => parameterList.Count;

        public AnimatorControllerParameter[] parameters => parameterList.ToArray();

        // ---- hashes ----

        /// <summary>A stable id for a name (CRC-32 of its UTF-8 bytes).</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? string.Empty))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
                }
            }
            return (int)(crc ^ 0xFFFFFFFFu);
        }

        // ---- parameters ----

        public bool GetBool(string name) => Value(name, out ParameterValue v) && v.Bool;
        public void SetBool(string name, bool value) => Set(name, AnimatorControllerParameterType.Bool).Bool = value;

        public float GetFloat(string name) => Value(name, out ParameterValue v) ? v.Float : 0f;
        public void SetFloat(string name, float value) => Set(name, AnimatorControllerParameterType.Float).Float = value;

        public int GetInteger(string name) => Value(name, out ParameterValue v) ? v.Int : 0;
        public void SetInteger(string name, int value) => Set(name, AnimatorControllerParameterType.Int).Int = value;

        public void SetTrigger(string name) => Set(name, AnimatorControllerParameterType.Trigger).Bool = true;

        // ---- layers ----

        public float GetLayerWeight(int layerIndex) =>
            layerIndex >= 0 && layerIndex < layers.Count ? layers[layerIndex].Weight : 0f;

        /// <summary>Keeps the weight (makes the layer if needed); the base layer stays at 1.</summary>
        public void SetLayerWeight(int layerIndex, float weight)
        {
            Layer layer = LayerAt(layerIndex);
            if (layer != null && layerIndex > 0) layer.Weight = weight;
        }

        // ---- states ----

        /// <summary>Jumps to the state at once. A layer of -1 means layer 0. A normalizedTime of
        /// -Infinity keeps the time when the state is already playing and starts at 0 otherwise.</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Layer l = LayerAt(layer < 0 ? 0 : layer);
            if (l == null) return;
            string state = stateName ?? string.Empty;
            float time = float.IsNegativeInfinity(normalizedTime) ? (l.State == state ? l.Time : 0f) : normalizedTime;
            l.State = state;
            l.Time = time;
            l.Next = null;
        }

        /// <summary>Starts a cross-fade to the state lasting normalizedTransitionDuration (as a
        /// fraction of the current state); Update finishes it. A duration of 0 jumps at once.</summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1,
            float normalizedTimeOffset = float.NegativeInfinity, float normalizedTransitionTime = 0f)
        {
            float offset = float.IsNegativeInfinity(normalizedTimeOffset) ? 0f : normalizedTimeOffset;
            if (normalizedTransitionDuration <= 0f || normalizedTransitionTime >= 1f)
            {
                Play(stateName, layer, offset);
                return;
            }
            Layer l = LayerAt(layer < 0 ? 0 : layer);
            if (l == null) return;
            l.Next = stateName ?? string.Empty;
            l.NextTime = offset;
            l.TransitionDuration = normalizedTransitionDuration;
            l.TransitionTime = normalizedTransitionTime < 0f ? 0f : normalizedTransitionTime;
        }

        /// <summary>Moves every layer on by deltaTime seconds; finishes cross-fades that are done.</summary>
        public void Update(float deltaTime)
        {
            float step = deltaTime / ClipLength;
            foreach (Layer l in layers)
            {
                l.Time += step;
                if (l.Next == null) continue;
                l.NextTime += step;
                l.TransitionTime += step / l.TransitionDuration;
                if (l.TransitionTime >= 1f)
                {
                    l.State = l.Next;
                    l.Time = l.NextTime;
                    l.Next = null;
                }
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Layer l = LayerOrNull(layerIndex);
            return l == null ? default(AnimatorStateInfo) : StateInfo(l, l.State, l.Time);
        }

        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex)
        {
            Layer l = LayerOrNull(layerIndex);
            if (l == null || l.Next == null) return default(AnimatorTransitionInfo);
            return new AnimatorTransitionInfo
            {
                fullPathHash = StringToHash(l.Name + "." + l.State + " -> " + l.Name + "." + l.Next),
                normalizedTime = l.TransitionTime,
                duration = l.TransitionDuration,
            };
        }

        /// <summary>The clip of the current state; while cross-fading its weight is what is left of the fade.</summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            Layer l = LayerOrNull(layerIndex);
            if (l == null) return new AnimatorClipInfo[0];
            float weight = l.Next == null ? 1f : 1f - l.TransitionTime;
            return new[] { new AnimatorClipInfo { clip = ClipOf(l.State), weight = weight } };
        }

        /// <summary>The clip of the state being faded to (none when not cross-fading).</summary>
        public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex)
        {
            Layer l = LayerOrNull(layerIndex);
            if (l == null || l.Next == null) return new AnimatorClipInfo[0];
            return new[] { new AnimatorClipInfo { clip = ClipOf(l.Next), weight = l.TransitionTime } };
        }

        // ---- helpers ----

        private AnimatorStateInfo StateInfo(Layer l, string state, float time) => new AnimatorStateInfo
        {
            fullPathHash = StringToHash(l.Name + "." + state),
            shortNameHash = StringToHash(state),
            tagHash = StringToHash(string.Empty),
            normalizedTime = time,
            length = ClipLength,
        };

        private AnimationClip ClipOf(string state)
        {
            if (!clips.TryGetValue(state, out AnimationClip clip))
            {
                clip = new AnimationClip { name = state, length = ClipLength };
                clips[state] = clip;
            }
            return clip;
        }

        private Layer LayerOrNull(int index) => index >= 0 && index < layers.Count ? layers[index] : null;

        private Layer LayerAt(int index)
        {
            if (index < 0) return null;
            while (layers.Count <= index) layers.Add(new Layer("Layer " + layers.Count) { Weight = 0f });
            return layers[index];
        }

        private bool Value(string name, out ParameterValue value) => values.TryGetValue(name ?? string.Empty, out value);

        /// <summary>The value record to write; made (with that type) on first use. As in Unity, a
        /// write of the wrong type goes nowhere (a throwaway record is returned).</summary>
        private ParameterValue Set(string name, AnimatorControllerParameterType type)
        {
            string key = name ?? string.Empty;
            if (!values.TryGetValue(key, out ParameterValue value))
            {
                value = new ParameterValue { Type = type };
                values[key] = value;
                parameterList.Add(new AnimatorControllerParameter { name = key, type = type });
            }
            return value.Type == type ? value : new ParameterValue { Type = type };
        }

        private sealed class ParameterValue
        {
            public AnimatorControllerParameterType Type;
            public bool Bool;
            public float Float;
            public int Int;
        }

        private sealed class Layer
        {
            public Layer(string name)
            {
                Name = name;
            }

            public readonly string Name;
            public float Weight = 1f;
            public string State = string.Empty;
            public float Time;
            public string Next;
            public float NextTime;
            public float TransitionDuration;
            public float TransitionTime;
        }
    }
}
