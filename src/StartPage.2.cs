using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Same behaviour as Startpage: JumpToNext always loads build index 1 regardless of the current
/// scene.
/// </summary>
public class StartPage : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// 測試功能
    /// </summary>
    public void JumpToNext()
    {
        // Index 1 is a build-order position; reordering the build list changes where this goes.
        SceneManager.LoadScene(1);
    }

}
