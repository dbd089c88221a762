/*
 * Plays a one-time scripted flight on the legacy Animation component. Start hides the first two
 * trigger objects, and the first Update launches a coroutine that crossfades between clips,
 * showing trigger one at 12 seconds and trigger two at 20 seconds. ActiveObject1 lets other code
 * show trigger one early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FairyAni2 : MonoBehaviour
{
    Animation ani;
    public GameObject TriggerObject1;
    public GameObject TriggerObject2;
    public GameObject TriggerObject3;
    public GameObject TriggerObject4;
    private bool aniStarted;
    // Start is called before the first frame update
    void Start()
    {
        TriggerObject1.gameObject.SetActive(false);
        TriggerObject2.gameObject.SetActive(false);
        ani = GetComponent<Animation>();
        Debug.Log(ani.ToString());
    }

    // Update is called once per frame
    void Update()
    {
        if (aniStarted)
        {
            return;
        }
        // Set before the coroutine starts, so every later frame returns early and the sequence
        // runs only once.
        aniStarted = true;
        StartCoroutine(AniPlay());
    }

    IEnumerator AniPlay()
    {
        ani.CrossFade("fly inplace");
        yield return new WaitForSeconds(12.0f);

        ani.CrossFade("fly forward");
        TriggerObject1.gameObject.SetActive(true);
        yield return new WaitForSeconds(8.0f);

        
        ani.CrossFade("fly inplace");
        TriggerObject2.gameObject.SetActive(true);
        yield return new WaitForSeconds(5.0f);
    }

    public void ActiveObject1()
    {
        TriggerObject1.gameObject.SetActive(true);
    }
}
