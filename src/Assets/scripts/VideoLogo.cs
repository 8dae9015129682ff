/*
 * Hooks the Main Camera's video player so that when the clip reaches its end, its playback speed
 * drops to a tenth, for example from 1.0 to 0.1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;


public class VideoLogo : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        GameObject mainCamera = GameObject.Find("Main Camera");
        VideoPlayer videoPlayer = mainCamera.GetComponent<VideoPlayer>();
        videoPlayer.playOnAwake = true;
        videoPlayer.loopPointReached += EndReached;
    }

    void EndReached(UnityEngine.Video.VideoPlayer vp)
    {
        vp.playbackSpeed = vp.playbackSpeed / 10.0f;
    }
}
