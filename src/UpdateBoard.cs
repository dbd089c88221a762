using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Board of visited spots: each Box index pairs with the Marker at the same index.
/// </summary>
public class UpdateBoard : MonoBehaviour
{
    public GameObject[] Box;
    public GameObject[] Marker;

    // Awake runs before every Start, so Collector.Start shows the saved markers after this reset
    void Awake()
    {
        // Marker must be at least as long as Box, or this loop throws.
        for (int n = 0; n < Box.Length; n++)
        {
            Box[n].gameObject.SetActive(true);
            Marker[n].gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 更新景點
    /// </summary>
    /// <param name="no"></param>
    public void SetMarker(int no)
    {
        // no must be a valid index in both arrays; calling it twice leaves the same state.
        Box[no].gameObject.SetActive(false);
        Marker[no].gameObject.SetActive(true);
    }

}
