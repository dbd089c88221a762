/*
 * When a collider tagged "Shot" enters this trigger, this object deactivates itself and activates
 * S1 in its place.
 */
using UnityEngine;

public class Trigger : MonoBehaviour
{
    public GameObject S1;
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
            gameObject.SetActive(false);
            S1.gameObject.SetActive(true);
        }
    }
}
