using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Resumes narration from "BJAudioTime", the key BJHelp writes, and saves it on leaving.
/// </summary>
public class PathToN : MonoBehaviour
{
    AudioSource audio;
    // Start is called before the first frame update
    void Start()
    {
        audio = GetComponent<AudioSource>();
        // Missing key returns 0, so a first visit plays from the start.
        audio.time = PlayerPrefs.GetFloat("BJAudioTime");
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
        // Stored before loading because the source is destroyed with this scene.
        PlayerPrefs.SetFloat("BJAudioTime", audio.time);
        SceneManager.LoadScene(SceneNo);
    }
}
