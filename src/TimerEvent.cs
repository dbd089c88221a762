/*
 * Plays four narration clips back to back on this object's AudioSource, then loads scene 1. The
 * first clip is whatever the AudioSource already holds, and Au02, Au03 and Au04 follow. Each wait
 * equals the current clip's length, so each new clip starts as the previous one ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TimerEvent : MonoBehaviour
{

    private float curTime;
    public AudioClip Au01, Au02, Au03, Au04;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(AudioPlay());
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 播放音樂功能
    /// </summary>
    /// <returns></returns>
    IEnumerator AudioPlay()
    {
        // Time.time is logged at the start of each clip.
        print(Time.time);
        AudioSource audio = GetComponent<AudioSource>();
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);

        print(Time.time);
        audio.clip = Au02;
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);

        print(Time.time);
        audio.clip = Au03;
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);

        print(Time.time);
        audio.clip = Au04;
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);
        // Scene 1 loads only once the fourth clip's length has elapsed.
        SceneManager.LoadScene(1);
    }
}
