// Stand-in for the Unity engine: animators, sound, renderers and blank placeholder assets (no art, no audio output).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Material : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material material;
    }

    public class ParticleSystem : Component { }

    public class Canvas : Behaviour { }

    public class AnimatorControllerParameter
    {
        public string name;
    }

    // Stands for the controller asset: its trigger parameters, each with the animation event
    // (a method name) that its clip calls, or null.
    public class RuntimeAnimatorController : Object
    {
        public readonly Dictionary<string, string> triggers = new Dictionary<string, string>();
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        List<string> pending = new List<string>();

        public AnimatorControllerParameter[] parameters =>
            (runtimeAnimatorController?.triggers.Keys ?? Enumerable.Empty<string>()).Select(n => new AnimatorControllerParameter { name = n }).ToArray();

        public void SetTrigger(string name) { if (!pending.Contains(name)) pending.Add(name); }
        public void ResetTrigger(string name) => pending.Remove(name);

        // A trigger fires on the next animator update, and its clip's event reaches this object.
        internal void Tick()
        {
            List<string> fired = pending;
            pending = new List<string>();
            foreach (string t in fired)
                if (runtimeAnimatorController != null && runtimeAnimatorController.triggers.TryGetValue(t, out string method) && method != null)
                    gameObject.SendMessage(method);
        }

        internal override void ResetCopy() { pending = new List<string>(); }
    }
}
