using UnityEngine;
using UnityEngine.XR;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Turns XR on at Awake so device head tracking drives the camera.
/// </summary>
public class NegateTracking : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        // Set in Awake so it applies before any Start runs.
        XRSettings.enabled = true; // Use device's tracking!
    }

    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {

    }

}
