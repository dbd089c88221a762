using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Loads build index 1 when an object tagged "Player" enters the trigger.
/// </summary>
public class LoadScene02 : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        // Other tags are ignored, so only the player can trigger the switch.
        if (other.tag == "Player")
        {
            Debug.Log(other.tag);
            SceneManager.LoadScene(1);
        }

    }
    
}
