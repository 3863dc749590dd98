// Stand-in for the Unity engine's audio: a sound is printed by its clip's name, and the source plays for the
// clip's length.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length;
    }

    public sealed class AudioSource : Component
    {
        public AudioClip clip;
        double playingUntil;

        public bool isPlaying { get { return EngineHost.time < playingUntil; } }
        public void Play() { Sound(clip); }
        public void PlayOneShot(AudioClip clip) { Sound(clip); }
        public void Stop() { playingUntil = 0; }

        void Sound(AudioClip sound)
        {
            EngineHost.Output("sound: " + sound.name);
            playingUntil = System.Math.Max(playingUntil, EngineHost.time + sound.length);
        }
    }
}
