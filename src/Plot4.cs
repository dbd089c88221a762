/*
 * Runs a gaze-driven choice sequence: every frame a ray is cast straight ahead from this object,
 * and the tag of the first collider it hits decides which button sprite lights up and whether a
 * hold counter moves on. Keeping the ray on a tag that fits the current Status for more than
 * ShootWait frames spawns Prefab here, points its RFX1_Target at the matching button object and
 * advances Status from 0 to 1, then 2, then 3. iBtnSelect and iSelectCount carry the hold from
 * frame to frame. DisableAllBtn clears every highlight before the raycast, so only the aimed
 * button stays lit. Holding on "主選單" loads scene 0 at any Status.
 */
using UnityEngine;

 public class Plot4 : MonoBehaviour
{
    public bool bAim;

    /// <summary>
    /// Its "bAim" bool is set true when the ray rests on a handled tag, and false only when the ray
    /// hits nothing at all.
    /// </summary>
    Animator aniAim;

    public GameObject Btn1;
    /// <summary>
    /// Cached once in Start; DisableAllBtn puts sprite 0 on it every frame and the matching case
    /// puts sprite 1 on it, so BtnSprites1 needs at least two entries.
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
    /// Story step that gates each case: 0 accepts only the first tag, 1 accepts either choice tag,
    /// 2 accepts only "DOOR3", and 3 leaves only the menu tag responding.
    /// </summary>
    public int Status = 0;

    public GameObject Prefab;
    /// <summary>
    /// Holds the most recent Prefab copy, so the next shot can destroy it before spawning another.
    /// </summary>
    private GameObject currentInstance;

    public GameObject Target;

    /// <summary>
    /// Counted in frames, not seconds. With 100, the first frame on a tag sets the count to 1,
    /// frames 2 to 101 raise it to 101, and frame 102 sees 101 &gt; 100 and fires, so the real
    /// delay depends on frame rate.
    /// </summary>
    public int ShootWait = 100;
    int iSelectCount = 0;
    /// <summary>
    /// Code of the target being held: 1 to 4 for the story tags and 99 for the menu tag; 0 means
    /// nothing is held, so the next matching frame starts a fresh count.
    /// </summary>
    int iBtnSelect = 0;
    AudioSource audio;

    // Use this for initialization
    void Start()
    {
        aniAim = GetComponent<Animator>();

        // Btn1 to Btn3 must be assigned in the Inspector, or these lookups throw before Status and
        // the audio are set up.
        BtnSpriteR1 = Btn1.gameObject.GetComponent<SpriteRenderer>();
        BtnSpriteR2 = Btn2.gameObject.GetComponent<SpriteRenderer>();
        BtnSpriteR3 = Btn3.gameObject.GetComponent<SpriteRenderer>();
        iBtnSelect = 0;
        iSelectCount = 0;

        Status = 0;

        audio = this.GetComponent<AudioSource>();
        // Playback resumes at the time saved under "AudioTime"; when that key is missing, GetFloat
        // returns 0 and the clip starts from the beginning.
        audio.time = PlayerPrefs.GetFloat("AudioTime");
        audio.Play();
    }

    void Update()
    {
        // After the inversion every layer bit is set except bit 8, so colliders on layer 8 never
        // stop the ray.
        int layerMask = 1 << 8;
        layerMask = ~layerMask;

        // Runs before the raycast so that a highlight set in an earlier frame does not outlast the
        // aim that caused it.
        DisableAllBtn();

        RaycastHit hit;
        // Does the ray intersect any objects excluding the player layer
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, layerMask))
        {

            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
            Debug.Log(hit.transform.gameObject.tag.ToString());

            switch (hit.transform.gameObject.tag.ToString())
            {
                case "教八樓":
                    if (Status == 0)
                    {
                        aniAim.SetBool("bAim", true);

                        BtnSpriteR1.sprite = BtnSprites1[1];

                        // Looking at a different target, at an untagged object or at nothing
                        // restarts the hold count at 1.
                        if (iBtnSelect != 1)
                        {
                            iBtnSelect = 1;
                            iSelectCount = 1;
                        }
                        else if (iSelectCount > ShootWait)
                        {
                            if (currentInstance != null)
                            {
                                // The old effect and every "(Clone)" object are removed before
                                // Instantiate, so the new copy is not swept away. The first shot
                                // has nothing to remove and skips the sweep.
                                Destroy(currentInstance);
                                RemoveClones();
                            }
                            currentInstance = Instantiate(Prefab);
                            // The effect starts at the gaze origin and, through RFX1_Target, is
                            // sent toward the chosen button.
                            currentInstance.gameObject.transform.position = transform.position;

                            RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                            if (rxTarget != null)
                            {
                                rxTarget.Target = Btn1;
                            }
                            // Once Status changes, this case's gate no longer passes, so holding
                            // the same tag does not fire again.
                            Status = 1;
                        }
                        else
                        {
                            iSelectCount = iSelectCount + 1;
                        }
                    }
                    break;

                case "接了過來":
                    if (Status == 1)
                    {
                        aniAim.SetBool("bAim", true);

                        // This case and the next both need Status 1 and both set Status 2, so
                        // whichever choice is held long enough first closes the other.
                        BtnSpriteR2.sprite = BtnSprites2[1];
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

                case "拒絕了她":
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

                case "DOOR3":
                    // The door stage can only be reached after one of the two choices has set
                    // Status 2.
                    if (Status == 2)
                    {
                        aniAim.SetBool("bAim", true);

                        BtnSpriteR3.sprite = BtnSprites3[1];
                        if (iBtnSelect != 4)
                        {
                            iBtnSelect = 4;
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
                            // Status 3 is the last step; after it only the menu tag still reacts.
                            Status = 3;
                        }
                        else
                        {
                            iSelectCount = iSelectCount + 1;
                        }
                    }
                    break;

                // This case has no Status gate, so the menu can be chosen at any point in the
                // sequence.
                case "主選單":
                    aniAim.SetBool("bAim", true);

                    if (iBtnSelect != 99)
                    {
                        iBtnSelect = 99;
                        iSelectCount = 1;
                    }
                    else if (iSelectCount > ShootWait)
                    {
                        // Loads the scene at build index 0. The count is not reset here, because
                        // the loaded scene replaces this object.
                        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
                    }
                    else
                    {
                        iSelectCount = iSelectCount + 1;
                    }
                    break;

                default:
                    // A hit on an unhandled tag drops the held code but leaves the "bAim"
                    // animation state as it was.
                    iBtnSelect = 0;
                    break;
            }
        }
        else
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 1000, Color.white);
            // Only a complete miss clears "bAim"; hits on unknown tags leave it set.
            aniAim.SetBool("bAim", false);
            iBtnSelect = 0;
        }


    }

    void DisableAllBtn()
    {
        // Puts sprite 0 back on all three buttons. Btn4 has no cached renderer and so is never
        // changed here.
        BtnSpriteR1.sprite = BtnSprites1[0];
        BtnSpriteR2.sprite = BtnSprites2[0];
        BtnSpriteR3.sprite = BtnSprites3[0];
    }


    private void RemoveClones()
    {
        // Scans every active GameObject in the loaded scenes, so the cost grows with scene size;
        // it runs only when a shot replaces an earlier effect.
        GameObject[] allObjects = GameObject.FindObjectsOfType<GameObject>();
        foreach (GameObject obj in allObjects)
        {
            // Unity appends "(Clone)" to the names of instantiated copies, so this removes any
            // such copy in the scene, not only the ones this script made.
            if (obj.name.Contains("(Clone)"))
            {
                Destroy(obj);
            }
        }
    }
}
