using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene by index with no audio handling; the audio field is never set.
/// </summary>
public class Help : MonoBehaviour
{
    AudioSource audio;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 載入目的場景
    /// </summary>
    /// <param name="SceneNo"></param>
    public void GoToScene(int SceneNo)
    {
        // SceneNo must be a valid build index or loading fails.
        SceneManager.LoadScene(SceneNo);
    }
}
