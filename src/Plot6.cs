/*
 * Moves a gaze-driven choice sequence forward: each frame a forward ray is tested against all
 * layers but layer 8, and the hit tag decides which button sprite is lit and whether a per-target
 * frame count grows. Each story tag reacts only at one Status value. Holding it beyond ShootWait
 * frames spawns Prefab at this object, aims its RFX1_Target at the matching button and raises
 * Status from 0 to 1, then 2, then 3. iBtnSelect and iSelectCount keep the hold across frames, and
 * DisableAllBtn resets the highlights before every raycast. The "主選單" tag loads scene 0 at any
 * Status.
 */
using UnityEngine;

 public class Plot6 : MonoBehaviour
{
    public bool bAim;

    /// <summary>
    /// Its "bAim" bool turns true when a handled tag is aimed at and false only when the ray hits
    /// nothing.
    /// </summary>
    Animator aniAim;

    public GameObject Btn1;
    /// <summary>
    /// Set in Start from Btn1; sprite 0 is applied each frame when BtnSprites1 is not empty, and
    /// sprite 1 while aimed, which needs at least two entries.
    /// </summary>
    SpriteRenderer BtnSpriteR1;
    public Sprite[] BtnSprites1;

    public GameObject Btn2;
    SpriteRenderer BtnSpriteR2;
    public Sprite[] BtnSprites2;

    public GameObject Btn3;
    SpriteRenderer BtnSpriteR3;
    public Sprite[] BtnSprites3;

    public GameObject Btn4;

    /// <summary>
    /// 0 expects "教九樓", 1 expects either "MM" or "好哥們", 2 expects "DOOR2B", and 3 is the last step.
    /// </summary>
    public int Status = 0;
      
    public GameObject Prefab;
    /// <summary>
    /// The last spawned Prefab copy, kept so the next shot can destroy it first.
    /// </summary>
    private GameObject currentInstance;

    public GameObject Target;

    /// <summary>
    /// Measured in frames. At 100, the count is 1 on the first aimed frame and fires on the 102nd,
    /// once it reads 101.
    /// </summary>
    public int ShootWait = 100;
    int iSelectCount = 0;
    /// <summary>
    /// 1, 2 and 3 for the story tags, 5 for the door and 99 for the menu; 0 means idle, so the next
    /// matching frame starts from 1.
    /// </summary>
    int iBtnSelect = 0;
    AudioSource audio;

    // Use this for initialization
    void Start()
    {
        aniAim = GetComponent<Animator>();

        // Each Btn must be assigned, or Start throws here before the audio begins.
        BtnSpriteR1 = Btn1.gameObject.GetComponent<SpriteRenderer>();
        BtnSpriteR2 = Btn2.gameObject.GetComponent<SpriteRenderer>();
        BtnSpriteR3 = Btn3.gameObject.GetComponent<SpriteRenderer>();
        iBtnSelect = 0;
        iSelectCount = 0;       

        Status = 0;

        audio = this.GetComponent<AudioSource>();
        // Playback resumes from the stored "AudioTime", or from 0 when nothing was saved.
        audio.time = PlayerPrefs.GetFloat("AudioTime");
        audio.Play();
    }

    void Update()
    {
        // The complement of bit 8 lets the ray hit every layer except layer 8.
        int layerMask = 1 << 8;
        layerMask = ~layerMask;

        // Clearing before the raycast keeps a button lit only in frames where its tag is still
        // aimed at.
        DisableAllBtn();

        RaycastHit hit;
        // Does the ray intersect any objects excluding the player layer
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, layerMask))
        {

            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
            Debug.Log(hit.transform.gameObject.tag.ToString());

            switch (hit.transform.gameObject.tag.ToString())
            {
                case "教九樓":
                    if (Status == 0)
                    {
                        aniAim.SetBool("bAim", true);

                        BtnSpriteR1.sprite = BtnSprites1[1];

                        if (iBtnSelect != 1)
                        {
                            iBtnSelect = 1;
                            iSelectCount = 1;
                        }
                        else if (iSelectCount > ShootWait)
                        {
                            if (currentInstance != null)
                            {
                                // The previous copy and all "(Clone)" objects are destroyed before
                                // Instantiate, so the new effect is not caught by the sweep; the
                                // first shot skips this.
                                Destroy(currentInstance);
                                RemoveClones();
                            }
                            currentInstance = Instantiate(Prefab);
                            // The effect starts at the gaze origin and is steered to the button
                            // through RFX1_Target.
                            currentInstance.gameObject.transform.position = transform.position;

                            // If Prefab has no RFX1_Target the copy is left untargeted, but Status
                            // still changes.
                            RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                            if (rxTarget != null)
                            {
                                rxTarget.Target = Btn1;
                            }
                            // The new Status fails this case's gate from now on, so a continued
                            // hold cannot fire twice.
                            Status = 1;
                        }
                        else
                        {
                            iSelectCount = iSelectCount + 1;
                        }
                    }
                    break;

                case "MM":
                    if (Status == 1)
                    {
                        aniAim.SetBool("bAim", true);

                        BtnSpriteR2.sprite = BtnSprites2[1];
                        // "MM" and "好哥們" both require Status 1 and both set Status 2, so the first
                        // choice held long enough closes the other.
                        if (iBtnSelect != 2)
                        {
                            iBtnSelect = 2;
                            iSelectCount = 1;
                        }
                        else if (iSelectCount > ShootWait)
                        {
                            if (currentInstance != null)
                            {
                                Destroy(currentInstance);
                                RemoveClones();
                            }
                            currentInstance = Instantiate(Prefab);
                            currentInstance.gameObject.transform.position = transform.position;

                            RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                            if (rxTarget != null)
                            {
                                rxTarget.Target = Btn2;
                            }
                            Status = 2;
                        }
                        else
                        {
                            iSelectCount = iSelectCount + 1;
                        }
                    }
                    break;

                case "好哥們":
                    if (Status == 1)
                    {
                        aniAim.SetBool("bAim", true);

                        BtnSpriteR3.sprite = BtnSprites3[1];
                        if (iBtnSelect != 3)
                        {
                            iBtnSelect = 3;
                            iSelectCount = 1;
                        }
                        else if (iSelectCount > ShootWait)
                        {
                            if (currentInstance != null)
                            {
                                Destroy(currentInstance);
                                RemoveClones();
                            }
                            currentInstance = Instantiate(Prefab);
                            currentInstance.gameObject.transform.position = transform.position;

                            RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                            if (rxTarget != null)
                            {
                                rxTarget.Target = Btn3;
                            }
                            Status = 2;
                        }
                        else
                        {
                            iSelectCount = iSelectCount + 1;
                        }
                    }
                    break;

                
                // Not gated by Status, so the menu responds at every step; case order in the
                // switch has no effect.
                case "主選單":
                    aniAim.SetBool("bAim", true);

                    if (iBtnSelect != 99)
                    {
                        iBtnSelect = 99;
                        iSelectCount = 1;
                    }
                    else if (iSelectCount > ShootWait)
                    {
                        // Loads build index 0, replacing this scene, so nothing is reset first.
                        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
                    }
                    else
                    {
                        iSelectCount = iSelectCount + 1;
                    }
                    break;

                case "DOOR2B":
                    // Reachable only after a choice has set Status 2; code 5 differs from the
                    // choice codes, so the count starts over here.
                    if (Status == 2)
                    {
                        aniAim.SetBool("bAim", true);

                        BtnSpriteR3.sprite = BtnSprites3[1];
                        if (iBtnSelect != 5)
                        {
                            iBtnSelect = 5;
                            iSelectCount = 1;
                        }
                        else if (iSelectCount > ShootWait)
                        {
                            if (currentInstance != null)
                            {
                                Destroy(currentInstance);
                                RemoveClones();
                            }
                            currentInstance = Instantiate(Prefab);
                            currentInstance.gameObject.transform.position = transform.position;

                            RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                            if (rxTarget != null)
                            {
                                rxTarget.Target = Btn4;
                            }
                            // Last step; only the menu tag still reacts afterwards.
                            Status = 3;
                        }
                        else
                        {
                            iSelectCount = iSelectCount + 1;
                        }
                    }
                    break;

                default:
                    // An unhandled tag clears the held code, but "bAim" keeps its last value.
                    iBtnSelect = 0;
                    break;
            }
        }
        else
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 1000, Color.white);
            // The only path that switches "bAim" off.
            aniAim.SetBool("bAim", false);
            iBtnSelect = 0;
        }


    }

    void DisableAllBtn()
    {
        // Each reset is skipped when its array is empty, so an empty array leaves that renderer's
        // sprite unchanged.
        if (BtnSprites1.Length > 0) BtnSpriteR1.sprite = BtnSprites1[0];
        if (BtnSprites2.Length > 0) BtnSpriteR2.sprite = BtnSprites2[0];
        if (BtnSprites3.Length > 0)BtnSpriteR3.sprite = BtnSprites3[0];
    }

    private void RemoveClones()
    {
        // Scans every active GameObject, so its cost rises with scene size; it runs only when an
        // earlier effect is replaced.
        GameObject[] allObjects = GameObject.FindObjectsOfType<GameObject>();
        foreach (GameObject obj in allObjects)
        {
            // "(Clone)" is the suffix Unity puts on instantiated copies, so every copy in the
            // scene is destroyed, not only this script's.
            if (obj.name.Contains("(Clone)"))
            { 
                Destroy(obj);
            }
        }
    }
}
