/*
 * A collider tagged "Shot" entering this object's trigger replaces the current scene with build
 * index 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TriggerBackHome : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.ToString() == "Shot")
        {
            SceneManager.LoadScene(3);
        }
    }
}
