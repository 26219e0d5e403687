// Stands in for the Unity engine: Animator parameters, audio, sprites and the camera.
using System.Collections.Generic;

namespace UnityEngine
{
    // Parameters only: no state machines and no animation events.
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, int> ints = new Dictionary<string, int>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void SetTrigger(string name) => bools[name] = true;
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out int value) ? value : 0;

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.bools = new Dictionary<string, bool>(bools);
            copy.ints = new Dictionary<string, int>(ints);
            return copy;
        }
    }

    // Plays until the host stops it.
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class SpriteRenderer : Component
    {
        public bool flipX, flipY;
    }

    // A fixed orthographic camera at the origin, 10 units high.
    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = Screen.height / 10f;
            return new Vector3(Screen.width / 2f + position.x * pixelsPerUnit, Screen.height / 2f + position.y * pixelsPerUnit, position.z);
        }
    }
}
