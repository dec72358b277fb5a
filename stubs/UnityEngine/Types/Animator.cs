// Stand-in for UnityEngine's Animator: keeps bool parameters and triggers; a trigger that its controller answers
// starts that state's clip and is consumed, the clip plays at `speed` on the frame loop and its events call their
// method on the Animator's GameObject. Floats and IK targets are accepted and dropped (no pose is evaluated).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AvatarIKGoal
    {
        LeftHand = 2,
        RightHand = 3
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        private AnimationClip playing;
        private float clipTime;
        private bool ticking;

        [SerializeField] private float m_Speed = 1f;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public float speed
        {
            get => m_Speed;
            set => m_Speed = value;
        }

        // FNV-1a over the UTF-16 text: the same name always gives the same id.
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name)
                {
                    h = (h ^ c) * 16777619;
                }
                return (int)h;
            }
        }

        public void SetTrigger(string name) => SetTrigger(StringToHash(name));

        public void SetTrigger(int id)
        {
            bools[id] = true;
            if (!ticking && runtimeAnimatorController != null)
            {
                ticking = true;
                Host.Updated += Tick;
            }
        }

        public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
        public void ResetTrigger(int id) => bools[id] = false;
        public void SetBool(int id, bool value) => bools[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => bools.TryGetValue(id, out bool v) && v;
        public void SetFloat(int id, float value) { }

        public void Play(string stateName) { }

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
        public void SetLookAtWeight(float weight) { }
        public void SetLookAtPosition(Vector3 lookAtPosition) { }

        // The animation step of a frame: starts the clip of an answered trigger, then plays the clip on.
        private void Tick()
        {
            if (!this)
            {
                Host.Updated -= Tick;
                return;
            }
            if (!isActiveAndEnabled)
            {
                return;
            }
            if (playing == null)
            {
                var state = runtimeAnimatorController.states.FirstOrDefault(s => GetBool(StringToHash(s.Key)));
                if (state.Value == null)
                {
                    ticking = false;
                    Host.Updated -= Tick;
                    return;
                }
                bools[StringToHash(state.Key)] = false;
                playing = state.Value;
                clipTime = -1e-5f;
            }
            float from = clipTime;
            clipTime += Time.deltaTime * speed;
            foreach (var e in playing.events.Where(e => e.time > from && e.time <= clipTime))
            {
                foreach (var m in gameObject.GetComponents<MonoBehaviour>())
                {
                    Host.Call(m, e.functionName);
                }
            }
            if (clipTime >= playing.length)
            {
                playing = null;
            }
        }
    }

    // Stand-in for a controller asset: its states, each the clip that a trigger of that name starts.
    public class RuntimeAnimatorController : Object
    {
        public Dictionary<string, AnimationClip> states = new Dictionary<string, AnimationClip>();
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }
}
