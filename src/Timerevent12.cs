using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Has no behaviour; the field is never read.
/// </summary>
public class Timerevent12 : MonoBehaviour
{

    private float curTime;
    // Start is called before the first frame update
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
}
