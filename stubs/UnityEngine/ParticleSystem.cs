// Stand-in for the Unity engine's ParticleSystem (UnityEngine): an effect that only records being played.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }
}
