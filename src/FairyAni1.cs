/*
 * Runs a timed sequence for a fairy character. At start only the third trigger object is visible
 * while the "run" animation plays. After 22 seconds the fairy cross-fades to hovering in place,
 * objects 1, 2 and 4 appear, and object 3 hides.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FairyAni1 : MonoBehaviour
{
    Animation ani;
    public GameObject TriggerObject1, TriggerObject2, TriggerObject3, TriggerObject4;
    // Start is called before the first frame update
    void Start()
    {
        // Visibility is set before the coroutine starts, so only object 3 shows during the first
        // 22 seconds.
        TriggerObject1.gameObject.SetActive(false);
        TriggerObject2.gameObject.SetActive(false);
        TriggerObject3.gameObject.SetActive(true);
        TriggerObject4.gameObject.SetActive(false);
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
        ani.CrossFade("run");
        yield return new WaitForSeconds(22.0f);
        ani.CrossFade("fly inplace");
        TriggerObject1.gameObject.SetActive(true);
        TriggerObject2.gameObject.SetActive(true);
        TriggerObject3.gameObject.SetActive(false);
        TriggerObject4.gameObject.SetActive(true);
        // This final 3-second wait ends the coroutine, and nothing runs after it.
        yield return new WaitForSeconds(3.0f);
    }
    
}
