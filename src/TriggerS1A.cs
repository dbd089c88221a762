/*
 * When a collider tagged "Shot" enters this trigger, S1 is deactivated and S1A and Door2 are
 * activated, which swaps the visible set of objects.
 */
using UnityEngine;

public class TriggerS1A : MonoBehaviour
{
    public GameObject S1;
    public GameObject S1A;
    public GameObject Door2;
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
            S1A.gameObject.SetActive(true);
            Door2.gameObject.SetActive(true);

        }
    }
}
