using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays this object's preassigned AudioSource clip once, then loads build index 2.
/// </summary>
public class TimerEvent2 : MonoBehaviour
{

    /// <summary>
    /// Never read; the clip played is the one already set on the AudioSource.
    /// </summary>
    public AudioClip Au05;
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
        print(Time.time);
        AudioSource audio = GetComponent<AudioSource>();
        audio.Play();
        // Waits the clip's length so the scene changes right as narration ends; a null clip
        // throws.
        yield return new WaitForSeconds(audio.clip.length);
        SceneManager.LoadScene(2);
    }
}
