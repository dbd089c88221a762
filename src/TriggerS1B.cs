/*
 * When a collider tagged "Shot" enters this trigger, S1 is deactivated and S1B and Door1 are
 * activated, which swaps the visible set of objects.
 */
using UnityEngine;

public class TriggerS1B : MonoBehaviour
{
    public GameObject S1;
    public GameObject S1B;
    public GameObject Door1;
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
            S1.gameObject.SetActive(false);
            S1B.gameObject.SetActive(true);
            Door1.gameObject.SetActive(true);

        }
    }
}
