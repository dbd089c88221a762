/*
 * Acts as a shootable button. When a collider tagged "Shot" enters, the tag on this object's own
 * collider picks the action: quit the app, load a scene by build index, or hide this button and
 * reveal up to three follow-up objects. Before leaving, the door actions save the playback time of
 * a shared audio source under "AudioTime" in PlayerPrefs. From3To2 reads that key back to resume
 * its narration.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GeneralTrigger : MonoBehaviour
{
    /// <summary>
    /// The three trigger objects start hidden and are revealed together by AppearHide, which hides
    /// HideObject1 at the same moment. Any of them may be left unassigned.
    /// </summary>
    public GameObject TriggerObject1, TriggerObject2, TriggerObject3, HideObject1;
    public GameObject AudioObject;
    AudioSource audio;
    public int AppearWait = 100;
    public int iAppearCount;

    // Start is called before the first frame update
    void Start()
    {
        // Each reference is null-checked, so the same script serves buttons that reveal anywhere
        // from zero to three objects.
        if (TriggerObject1 != null)
        {
            TriggerObject1.gameObject.SetActive(false);
        }

        if (TriggerObject2 != null)
        {
            TriggerObject2.gameObject.SetActive(false);
        }

        if (TriggerObject3 != null)
        {
            TriggerObject3.gameObject.SetActive(false);
        }

        // audio stays null when no AudioObject is assigned. Every door case repeats this same null
        // check before reading audio.time.
        if (AudioObject != null)
        {
            audio = AudioObject.GetComponent<AudioSource>();
        }
        iAppearCount = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // Only hits from objects tagged "Shot" count, and any other collider entering is ignored.
        if (other.tag.ToString() == "Shot")
        {
            // The switch reads this object's own tag, not the hitter's, so each button's meaning
            // comes from how it is tagged in the scene. Unmatched tags do nothing.
            switch (gameObject.GetComponent<Collider>().tag.ToString())
            {
                //離開App
                case "離開":
                    Debug.Log("T3");
                    Application.Quit();
                    break;

                //回主選單
                case "BACKHOME":
                    SceneManager.LoadScene(0);
                    break;

                //北京校區
                case "BTN1":
                    SceneManager.LoadScene(1);
                    break;
                //蚌埠校區
                case "BTN2":
                    // Before scene 40 loads, every marker key from "B0" to "B32" is reset to 0.
                    ClearMarkers();
                    SceneManager.LoadScene(40);
                    break;
                //兩園區介紹
                case "BTN3":
                    SceneManager.LoadScene(41);
                    break;
                //關於
                case "關於":
                    SceneManager.LoadScene(39);
                    break;

                //進入1樓
                case "DOOR1":
                    if (AudioObject != null)
                    {
                        // The time is read before LoadScene because loading a scene in single mode
                        // destroys this scene's objects, including the audio source.
                        PlayerPrefs.SetFloat("AudioTime", audio.time);
                    }
                    SceneManager.LoadScene(8);
                    break;
                //進入教1B(小精靈場景)
                case "DOOR1B":
                    if (AudioObject != null)
                    {
                        PlayerPrefs.SetFloat("AudioTime", audio.time);
                    }
                    SceneManager.LoadScene(13);
                    break;

                //進入2樓
                case "DOOR2":
                    if (AudioObject != null)
                    {
                        PlayerPrefs.SetFloat("AudioTime", audio.time);
                    }
                    SceneManager.LoadScene(7);
                    break;

                //進入教2B(小精靈場景)
                case "DOOR2B":
                    if (AudioObject != null)
                    {
                        PlayerPrefs.SetFloat("AudioTime", audio.time);
                    }
                    SceneManager.LoadScene(15);
                    break;

                //教2從2樓回到1樓
                case "DOOR2TO1":
                    if (AudioObject != null)
                    {
                        PlayerPrefs.SetFloat("AudioTime", audio.time);
                    }
                    SceneManager.LoadScene(38);
                    break;


                //教1出來
                case "從後門":
                    if (AudioObject != null)
                    {
                        PlayerPrefs.SetFloat("AudioTime", audio.time);
                    }
                    SceneManager.LoadScene(6);
                    break;
                case "從前門":
                    if (AudioObject != null)
                    {
                        PlayerPrefs.SetFloat("AudioTime", audio.time);
                    }
                    SceneManager.LoadScene(5);
                    break;
                //出發找教1與教2
                case "教十楼":
                // All of these choice tags share one action: hide this button and show its
                // follow-up objects.
                case "電容":
                case "電感":
                case "電阻":
                case "宿舍樓":
                case "食堂":
                case "起床":
                case "繼續睡":
                case "對老師笑":
                case "拿出書":
                case "教八樓":
                case "教九樓":
                case "足球場":
                case "接了過來":
                case "拒絕了她":
                case "上課":
                case "逃課":
                case "MM":
                case "好哥們":
                case "為球隊說話":
                case "為社團說話":
                case "買了個瓜":
                    AppearHide();
                    break;

                case "教十出口":
                    SceneManager.LoadScene(9);
                    break;

                //進入3樓
                case "DOOR3":
                    if (AudioObject != null)
                    {
                        PlayerPrefs.SetFloat("AudioTime", audio.time);
                    }
                    SceneManager.LoadScene(11);
                    break;

                case "主選單":
                    SceneManager.LoadScene(0);
                    break;
            }
        }
    }
    private void AppearHide()
    {
        // Deactivating itself does not stop this method, so the reveals below still run.
        gameObject.SetActive(false);
        if (HideObject1 != null)
        {
            HideObject1.gameObject.SetActive(false);
        }

        if (TriggerObject1 != null)
        {
            TriggerObject1.gameObject.SetActive(true);
        }

        if (TriggerObject2 != null)
        {
            TriggerObject2.gameObject.SetActive(true);
        }

        if (TriggerObject3 != null)
        {
            TriggerObject3.gameObject.SetActive(true);
        }
    }


    private void ClearMarkers()
    {
        // Writes 33 keys, "B0" through "B32". For example, y = 5 sets "B5" to 0.
        for (int y = 0; y < 33; y++)
        {
            PlayerPrefs.SetInt("B" + y.ToString(), 0);
        }

    }

}
