// Stand-in for Unity's video player (UnityEngine.Video): not Unity, no video. A clip plays for a fixed
// length of game time at playbackSpeed, then raises loopPointReached once.
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public const float length = 3f;
        public bool playOnAwake = true;
        public float playbackSpeed = 1f;
        public float time;
        public event EventHandler loopPointReached;
        bool ended;

        void Update()
        {
            // playOnAwake off never plays here, unlike Unity.
            if (!playOnAwake || ended) return;
            time += Time.deltaTime * playbackSpeed;
            if (time < length) return;
            ended = true;
            loopPointReached?.Invoke(this);
        }
    }
}
