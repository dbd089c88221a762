using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class VideoTimeEvent : MonoBehaviour
{
    private VideoPlayer videoPlayer;

    private void Awake()
    {
        videoPlayer = GetComponent<VideoPlayer>();
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A new coroutine starts every frame, each loading scene 0 one clip length later; the
        // first one to finish reloads the scene.
        StartCoroutine(Delay());
    }
    IEnumerator Delay()
    {
        // Waits for the clip length in scaled seconds; this fails if no clip is assigned, and does
        // not allow for pauses or playback speed.
        yield return new WaitForSeconds((float)videoPlayer.clip.length);
        SceneManager.LoadScene(0);
    }
}
