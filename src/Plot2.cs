/*
 * Each frame a forward ray is cast, and holding it on the "DOOR2TO1" tag for more than ShootWait
 * frames at Status 0 spawns Prefab here, aims its RFX1_Target at Btn1 and sets Status to 1.
 * Holding it on "主選單" loads scene 0 at any time. The music resumes from the PlayerPrefs
 * "AudioTime" value, and no button sprites are changed in this class.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Plot2 : MonoBehaviour
{
    public bool bAim;
    private Animator aniAim;
    public GameObject Btn1;
    /// <summary>
    /// Starts at 0 in Start; once set to 1, the door tag no longer responds.
    /// </summary>
    public int Status;
    public int ShootWait = 100;

    //---------------------------------
    public GameObject Prefab;
    private GameObject currentInstance;
    public GameObject Target;
    int iSelectCount;
    int iBtnSelect;
    AudioSource audio;
    //---------------------------------
    void Start()
    {
        aniAim = GetComponent<Animator>();

        //---------------------------------
        iBtnSelect = 0;
        iSelectCount = 0;
        Status = 0;
        audio = GetComponent<AudioSource>();
        audio.time = PlayerPrefs.GetFloat("AudioTime");
        audio.Play();
        //---------------------------------
    }

    void Update()
    {
        // The mask covers every layer except layer 8 (bit value 256).
        int layerMask = 1 << 8;
        layerMask = ~layerMask;
        RaycastHit hit;

        //---------------------------------
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, layerMask))
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
            Debug.Log(hit.transform.gameObject.tag.ToString());
            switch (hit.transform.gameObject.tag.ToString())
            {

                case "DOOR2TO1":
                    if (Status == 0)
                    {
                        aniAim.SetBool("bAim", true);
                        // Looking at a new target restarts the frame count at 1.
                        if (iBtnSelect != 1)
                        {
                            iBtnSelect = 1;
                            iSelectCount = 1;
                        }
                        else
                        {
                            // With ShootWait 100, this passes on the 102nd consecutive frame on
                            // the door tag.
                            if (iSelectCount > ShootWait)
                            {
                                // Before a repeat selection, the previous instance and all
                                // "(Clone)" objects are destroyed; on the first selection nothing
                                // is.
                                if (currentInstance != null)
                                {
                                    Destroy(currentInstance);
                                    RemoveClones();
                                }
                                currentInstance = Instantiate(Prefab);
                                currentInstance.gameObject.transform.position = this.transform.position;
                                RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                                if (rxTarget != null) rxTarget.Target = Btn1;
                                Status = 1;
                            }
                            else iSelectCount++;
                        }
                    }

                    break;
                // This case has no Status check, so build index 0 can be loaded at any time.
                case "主選單":
                    aniAim.SetBool("bAim", true);
                    if (iBtnSelect != 99)
                    {
                        iBtnSelect = 99;
                        iSelectCount = 1;
                    }
                    else
                    {
                        if (iSelectCount > ShootWait)
                        {
                            SceneManager.LoadScene(0);
                        }
                        else iSelectCount++;
                    }

                    break;

                // An unlisted tag clears the selection but leaves "bAim" unchanged.
                default:
                    iBtnSelect = 0;
                    break;
            }
        }
        else
        {
            // A miss draws a white 1000-unit debug ray, ends the aim animation and clears the
            // selection.
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 1000f, Color.white);
            aniAim.SetBool("bAim", false);
            iBtnSelect = 0;
        }
        //----------------------------------------------------
    }

    void DisableAllBtn()
    {
        
    }
    /// <summary>
    /// Destroys every found GameObject whose name contains "(Clone)".
    /// </summary>
    void RemoveClones()
    {
        GameObject[] allObjects = FindObjectsOfType<GameObject>();
        foreach (GameObject obj in allObjects)
        {
            if (obj.name.Contains("(Clone)"))
            {
                Destroy(obj);
            }
        }
    }
}
