using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads build index 1 when JumpToNext is called; reordering scenes in the build settings changes
/// the target.
/// </summary>
public class Startpage : MonoBehaviour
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
        // Index 1 is a build-order position, not a scene name.
        SceneManager.LoadScene(1);
    }
}
