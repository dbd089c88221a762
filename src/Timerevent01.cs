using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Waits 30 seconds after the scene starts, then loads build index 2.
/// </summary>
public class Timerevent01 : MonoBehaviour
{

    private float curTime;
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
        // Scaled time, so pausing via timeScale delays the switch.
        yield return new WaitForSeconds(30);
        print(Time.time);
        // Fixed index; reordering the build list changes the destination.
        SceneManager.LoadScene(2);

    }
}
