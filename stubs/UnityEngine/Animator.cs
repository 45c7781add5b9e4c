// Stand-in for UnityEngine.Animator and its values (Unity engine): parameters and the current state are kept; no animation is computed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AvatarTarget { Root = 0, Body = 1, LeftFoot = 2, RightFoot = 3, LeftHand = 4, RightHand = 5 }

    public struct MatchTargetWeightMask
    {
        public MatchTargetWeightMask(Vector3 positionXYZWeight, float rotationWeight)
        {
            this.positionXYZWeight = positionXYZWeight;
            this.rotationWeight = rotationWeight;
        }

        public Vector3 positionXYZWeight { get; set; }
        public float rotationWeight { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal string name;

        public int shortNameHash { get; internal set; }
        public int fullPathHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public float speed { get; internal set; }

        public bool IsName(string name)
        {
            int h = Animator.StringToHash(name);
            return shortNameHash != 0 && (h == shortNameHash || h == fullPathHash);
        }

        public bool IsTag(string tag)
        {
            // Always false in this stub, unlike Unity, which compares the tag with the current
            // state's tag.
            return false;
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public bool isLooping;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        readonly Dictionary<int, int> ints = new Dictionary<int, int>();
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        AnimatorStateInfo state;
        float lastTime;
        readonly List<(int parameter, bool value, string state)> transitions = new List<(int, bool, string)>();
        readonly List<(string state, float time, string method)> events = new List<(string, float, string)>();

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Vector3 rootPosition { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rootRotation { get { return transform.rotation; } set { transform.rotation = value; } }
        /// <summary>
        /// Root motion deltas stay zero and identity here, unlike Unity, which reports the motion
        /// of the last evaluated frame.
        /// </summary>
        public Vector3 deltaPosition { get { return Vector3.zero; } }
        public Quaternion deltaRotation { get { return Quaternion.identity; } }
        public float humanScale { get { return 1f; } }
        /// <summary>
        /// Always false, unlike Unity, which gives true for an Animator with a humanoid avatar.
        /// </summary>
        public bool isHuman { get { return false; } }
        public bool isMatchingTarget { get { return false; } }

        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (char c in name)
            {
                crc ^= c;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc >> 1) ^ (0xEDB88320u & (uint)-(int)(crc & 1));
                }
            }
            return (int)~crc;
        }

        public void SetFloat(string name, float value) { floats[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { floats[id] = value; }
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(StringToHash(name), value, dampTime, deltaTime); }

        public void SetFloat(int id, float value, float dampTime, float deltaTime)
        {
            float cur = GetFloat(id);
            floats[id] = dampTime > 0f ? cur + (value - cur) * (1f - (float)Math.Exp(-deltaTime / dampTime)) : value;
        }

        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { return floats.TryGetValue(id, out float v) ? v : 0f; }
        public void SetInteger(string name, int value) { ints[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { ints[id] = value; }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { return ints.TryGetValue(id, out int v) ? v : 0; }
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }

        public void SetBool(int id, bool value)
        {
            bool changed = GetBool(id) != value;
            bools[id] = value;
            foreach (var t in transitions)
            {
                if (changed && t.parameter == id && t.value == value)
                {
                    Play(t.state, 0, 0f);
                }
            }
        }

        // Host: the designer's controller, in short: setting the bool parameter to the value enters the state.
        public void AddTransition(string parameter, bool value, string stateName)
        {
            transitions.Add((StringToHash(parameter), value, stateName));
        }

        // Host: the state's clip calls the method (an animation event) on this object's components at that normalized time.
        public void AddEvent(string stateName, float normalizedTime, string method)
        {
            events.Add((stateName, normalizedTime, method));
        }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { return bools.TryGetValue(id, out bool v) && v; }
        /// <summary>
        /// The trigger stays set until ResetTrigger and fires no transition here, unlike Unity,
        /// where a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { bools[StringToHash(name)] = true; }
        public void SetTrigger(int id) { bools[id] = true; }
        public void ResetTrigger(string name) { bools[StringToHash(name)] = false; }
        public void ResetTrigger(int id) { bools[id] = false; }

        void Enter(string name, int hash, float normalizedTime)
        {
            state.name = name;
            state.shortNameHash = hash;
            state.fullPathHash = name != null ? StringToHash("Base Layer." + name) : hash;
            // Every state is one unit long, unlike Unity, which takes the length from the state's
            // clip.
            state.length = 1f;
            state.speed = 1f;
            state.normalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
            lastTime = state.normalizedTime > 0f ? state.normalizedTime : -1f;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Enter(stateName, StringToHash(stateName), normalizedTime);
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Enter(null, stateNameHash, normalizedTime);
        }

        // A disabled Animator plays nothing.
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity)
        {
            if (!enabled)
            {
                return;
            }
            // Jumps straight to the state, without Unity's blend over the transition duration.
            Play(stateName, layer, normalizedTimeOffset);
        }

        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity)
        {
            Play(stateHashName, layer, normalizedTimeOffset);
        }

        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f)
        {
            Play(stateName, layer, fixedTimeOffset);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return state;
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }

        public bool IsInTransition(int layerIndex)
        {
            // Always false here, since no blend runs; in Unity it is true while a cross-fade is
            // under way.
            return false;
        }

        /// <summary>
        /// Empty in this stub, unlike Unity, which moves the body part toward the target.
        /// </summary>
        public void MatchTarget(Vector3 matchPosition, Quaternion matchRotation, AvatarTarget targetBodyPart, MatchTargetWeightMask weightMask, float startNormalizedTime, float targetNormalizedTime = 1f)
        {
        }

        private void Update()
        {
            state.normalizedTime += Time.deltaTime * speed / (state.length > 0f ? state.length : 1f);
            string entered = state.name;
            float now = state.normalizedTime;
            foreach (var e in events.ToArray())
            {
                if (e.state == entered && state.name == entered && state.normalizedTime == now && lastTime < e.time && e.time <= now)
                {
                    gameObject.SendMessage(e.method);
                }
            }
            if (state.name == entered && state.normalizedTime == now)
            {
                lastTime = now;
            }
        }
    }
}
