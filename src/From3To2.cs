using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Resumes narration from "AudioTime" and saves the position again when leaving.
/// </summary>
public class From3To2 : MonoBehaviour
{
    AudioSource audio;
    // Start is called before the first frame update
    void Start()
    {
        audio = GetComponent<AudioSource>();
        // A missing key returns 0, so narration starts at the beginning on first visit.
        audio.time = PlayerPrefs.GetFloat("AudioTime");
        audio.Play();
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 載入目的場景時要記住當前場景的語音時間
    /// </summary>
    /// <param name="SceneNo"></param>
    public void GoToScene(int SceneNo)
    {
        // Stored before loading so the next scene can pick up where this one stopped.
        PlayerPrefs.SetFloat("AudioTime", audio.time);
        SceneManager.LoadScene(SceneNo);
    }
}
