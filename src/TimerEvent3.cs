/*
 * Plays ten narration clips in a row on this object's AudioSource and quits the application after
 * the last one. The AudioSource's own assigned clip plays first, then Au302 through Au310 in
 * order. Each step waits exactly the current clip's length before swapping. For example, a
 * 12.5-second clip holds the coroutine for 12.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TimerEvent3 : MonoBehaviour
{
    public AudioClip Au301, Au302, Au303, Au304, Au305, Au306, Au307, Au308, Au309, Au310;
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
        // The AudioSource needs a clip assigned in the scene, because its length sets the first
        // wait.
        AudioSource audio = GetComponent<AudioSource>();
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);

        // Assigning a new clip and then calling Play starts the new clip from its beginning.
        audio.clip = Au302;
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);

        audio.clip = Au303;
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);

        audio.clip = Au304;
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);

        audio.clip = Au305;
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);

        audio.clip = Au306;
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);

        audio.clip = Au307;
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);

        audio.clip = Au308;
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);

        audio.clip = Au309;
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);

        audio.clip = Au310;
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);

        // The app quits only after the tenth clip's length has elapsed. In the Editor,
        // Application.Quit has no effect.
        Application.Quit();
    }
}
