using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;


public class VideoLogo : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        GameObject activePlayer = GameObject.Find("Main Camera");
        VideoPlayer vpe = activePlayer.GetComponent<VideoPlayer>();
        vpe.playOnAwake = true;
        vpe.loopPointReached += EndReached;
    }

    void EndReached(UnityEngine.Video.VideoPlayer vp)
    {
        vp.playbackSpeed = vp.playbackSpeed / 10.0f;
    }
}
