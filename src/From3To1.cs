using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads build index 4 after 4.5 seconds; the audio field is never used.
/// </summary>
public class From3To1 : MonoBehaviour
{
    AudioSource audio;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Run());
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator Run()
    {
        // Scaled time, so a zero timeScale stalls this.
        yield return new WaitForSeconds(4.5f);
        SceneManager.LoadScene(4);
    }

}
