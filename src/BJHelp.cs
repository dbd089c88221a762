using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Saves narration position under "BJAudioTime" before switching scenes, so PathToN can resume it.
/// </summary>
public class BJHelp : MonoBehaviour
{
    AudioSource audio;
    // Start is called before the first frame update
    void Start()
    {
        audio = GetComponent<AudioSource>();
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
        // Saved before loading because this AudioSource is destroyed with the scene.
        PlayerPrefs.SetFloat("BJAudioTime", audio.time);
        SceneManager.LoadScene(SceneNo);
    }
}
