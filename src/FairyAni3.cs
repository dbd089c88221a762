/*
 * Plays a three-phase fairy animation. The fairy hovers for 7 seconds, then flies forward for 5
 * seconds while the first trigger object shows and the second hides, then hovers again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FairyAni3 : MonoBehaviour
{
    Animation ani;
    public GameObject TriggerObject1,  TriggerObject2;
    // Start is called before the first frame update
    void Start()
    {
        ani = GetComponent<Animation>();
        StartCoroutine(AniPlay());
    }

    void Update()
    {
    }
    /// <summary>
    /// 小精靈播放動畫 向前~飛行
    /// </summary>
    /// <returns></returns>
    IEnumerator AniPlay()
    {
        ani.CrossFade("fly inplace");
        yield return new WaitForSeconds(7.0f);
        ani.CrossFade("fly forward");

        TriggerObject1.gameObject.SetActive(true);

        TriggerObject2.gameObject.SetActive(false);

        yield return new WaitForSeconds(5.0f);
        ani.CrossFade("fly inplace");

        yield return new WaitForSeconds(2.0f);
    }

    /// <summary>
    /// Shows the first trigger object at once. The coroutine also shows it at the 7-second mark, so
    /// it stays active whichever happens first.
    /// </summary>
    public void ActiveObject1()
    {
        TriggerObject1.gameObject.SetActive(true);
    }
}
