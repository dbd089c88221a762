/*
 * Each frame a forward ray's hit tag picks a case. Holding the ray on one responding tag for more
 * than ShootWait frames spawns Prefab here, aims its RFX1_Target at a button and advances Status.
 * Five tags answer at Status 0 and all lead to Status 1. "教十出口" answers at Status 1, sets Status 3
 * and saves the music position under "AudioTime". iBtnSelect and iSelectCount hold the dwell state
 * across frames, a miss or an unlisted tag resets it, and "主選單" loads scene 0 at any stage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Plot10 : MonoBehaviour
{
    public bool bAim;
    private Animator aniAim;
    /// <summary>
    /// Btn1 to Btn3 may be left unassigned; Start then skips their renderer lookup and the renderer
    /// field stays null.
    /// </summary>
    public GameObject Btn1;
    SpriteRenderer BtnSpriteR1;
    public Sprite[] BtnSprites1;
    public GameObject Btn2;
    SpriteRenderer BtnSpriteR2;
    public Sprite[] BtnSprites2;
    public GameObject Btn3;
    SpriteRenderer BtnSpriteR3;
    /// <summary>
    /// Index 0 is the idle sprite and index 1 the highlight. DisableAllBtn checks only for a
    /// non-empty array, while the cases read index 1.
    /// </summary>
    public Sprite[] BtnSprites3;
    /// <summary>
    /// Btn4 has no sprite and serves only as the effect target for the exit choice.
    /// </summary>
    public GameObject Btn4;
    /// <summary>
    /// Counted in frames: with 100, a selection fires on the 102nd consecutive frame on the same
    /// case.
    /// </summary>
    public int ShootWait = 100;

    //---------------------------------
    public int Status;
    public GameObject Prefab;
    private GameObject currentInstance;
    public GameObject Target;
    int iSelectCount;
    /// <summary>
    /// Holds the previous frame's case: 1 to 4 for the choices, 99 for the menu and 0 for none.
    /// Codes 1 and 2 are each shared by two tags.
    /// </summary>
    int iBtnSelect;
    AudioSource audio;
    //---------------------------------
    void Start()
    {
        aniAim = GetComponent<Animator>();
        if(Btn1 != null) BtnSpriteR1 = Btn1.gameObject.GetComponent<SpriteRenderer>();
        if (Btn2 != null) BtnSpriteR2 = Btn2.gameObject.GetComponent<SpriteRenderer>();
        if (Btn3 != null) BtnSpriteR3 = Btn3.gameObject.GetComponent<SpriteRenderer>();

        //---------------------------------
        iBtnSelect = 0;
        iSelectCount = 0;
        Status = 0;
        audio = GetComponent<AudioSource>();
        // A missing key reads as 0, which starts the track from the beginning.
        audio.time = PlayerPrefs.GetFloat("AudioTime");
        audio.Play();
        //---------------------------------
    }

    void Update()
    {
        // 256 is the bit for layer 8. The inverted mask lets the ray hit every layer except 8.
        int layerMask = 1 << 8;
        layerMask = ~layerMask;
        RaycastHit hit;

        // Highlights are cleared first, so only the button of the tag hit this frame shows sprite
        // 1.
        DisableAllBtn();
        //---------------------------------
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, layerMask))
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
            Debug.Log(hit.transform.gameObject.tag.ToString());
            switch (hit.transform.gameObject.tag.ToString())
            {
                // This is the first of five cases that answer at Status 0. Whichever reaches the
                // threshold first moves Status to 1, and the other four stop responding.
                case "電容":
                    if (Status == 0)
                    {
                        aniAim.SetBool("bAim", true);
                        //---------------------------------
                        BtnSpriteR1.sprite = BtnSprites1[1];
                        // A new target restarts the count at 1.
                        if (iBtnSelect != 1)
                        {
                            iBtnSelect = 1;
                            iSelectCount = 1;
                        }
                        else
                        {
                            // The count reaches 101 on frame 101, and this test passes on the next
                            // frame.
                            if (iSelectCount > ShootWait)
                            {
                                // No cleanup runs on the first selection. Before later ones, the
                                // old instance and every "(Clone)" object are removed before the
                                // new one is created.
                                if (currentInstance != null)
                                {
                                    Destroy(currentInstance);
                                    RemoveClones();
                                }
                                currentInstance = Instantiate(Prefab);
                                currentInstance.gameObject.transform.position = this.transform.position;
                                RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                                if (rxTarget != null) rxTarget.Target = Btn1;
                                // After this, every Status 0 case fails its check, so holding the
                                // aim on any of them has no further effect.
                                Status = 1;
                            }
                            else iSelectCount++;
                        }
                    }

                    break;
                case "電感":
                    if (Status == 0)
                    {
                        aniAim.SetBool("bAim", true);
                        //---------------------------------
                        BtnSpriteR2.sprite = BtnSprites2[1];
                        if (iBtnSelect != 2)
                        {
                            iBtnSelect = 2;
                            iSelectCount = 1;
                        }
                        else
                        {
                            if (iSelectCount > ShootWait)
                            {
                                if (currentInstance != null)
                                {
                                    Destroy(currentInstance);
                                    RemoveClones();
                                }
                                currentInstance = Instantiate(Prefab);
                                currentInstance.gameObject.transform.position = this.transform.position;
                                RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                                if (rxTarget != null) rxTarget.Target = Btn2;
                                Status = 1;
                            }
                            else iSelectCount++;
                        }
                    }

                    break;
                case "電阻":
                    if (Status == 0)
                    {
                        aniAim.SetBool("bAim", true);
                        //---------------------------------
                        BtnSpriteR3.sprite = BtnSprites3[1];
                        if (iBtnSelect != 3)
                        {
                            iBtnSelect = 3;
                            iSelectCount = 1;
                        }
                        else
                        {
                            if (iSelectCount > ShootWait)
                            {
                                if (currentInstance != null)
                                {
                                    Destroy(currentInstance);
                                    RemoveClones();
                                }
                                currentInstance = Instantiate(Prefab);
                                currentInstance.gameObject.transform.position = this.transform.position;
                                RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                                if (rxTarget != null) rxTarget.Target = Btn3;
                                Status = 1;
                            }
                            else iSelectCount++;
                        }
                    }
                    break;
                // "對老師笑" uses the same code 1 and Btn1 as "電容". Moving the ray directly between
                // those two tags keeps iBtnSelect at 1, so the count carries on instead of
                // restarting.
                case "對老師笑":
                    if (Status == 0)
                    {
                        aniAim.SetBool("bAim", true);
                        //---------------------------------
                        BtnSpriteR1.sprite = BtnSprites1[1];
                        if (iBtnSelect != 1)
                        {
                            iBtnSelect = 1;
                            iSelectCount = 1;
                        }
                        else
                        {
                            if (iSelectCount > ShootWait)
                            {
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
                // This case shares code 2 and Btn2 with "電感", so switching directly between them
                // keeps the running count.
                case "拿出書":
                    if (Status == 0)
                    {
                        aniAim.SetBool("bAim", true);
                        //---------------------------------
                        BtnSpriteR2.sprite = BtnSprites2[1];
                        if (iBtnSelect != 2)
                        {
                            iBtnSelect = 2;
                            iSelectCount = 1;
                        }
                        else
                        {
                            if (iSelectCount > ShootWait)
                            {
                                if (currentInstance != null)
                                {
                                    Destroy(currentInstance);
                                    RemoveClones();
                                }
                                currentInstance = Instantiate(Prefab);
                                currentInstance.gameObject.transform.position = this.transform.position;
                                RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                                if (rxTarget != null) rxTarget.Target = Btn2;
                                Status = 1;
                            }
                            else iSelectCount++;
                        }
                    }

                    break;

                // The exit answers only at Status 1 and changes no button sprite; only the aim
                // animation and the count apply.
                case "教十出口":
                    if (Status == 1)
                    {
                        aniAim.SetBool("bAim", true);
                        //---------------------------------
                        if (iBtnSelect != 4)
                        {
                            iBtnSelect = 4;
                            iSelectCount = 1;
                        }
                        else
                        {
                            if (iSelectCount > ShootWait)
                            {
                                if (currentInstance != null)
                                {
                                    Destroy(currentInstance);
                                    RemoveClones();
                                }
                                currentInstance = Instantiate(Prefab);
                                currentInstance.gameObject.transform.position = this.transform.position;
                                RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                                if (rxTarget != null) rxTarget.Target = Btn4;
                                // No case checks for Status 3, so from here only the menu tag
                                // still responds.
                                Status = 3;
                                // Stores the current playback position so a later Start that reads
                                // "AudioTime" resumes from there. This is the only write of that
                                // key in this class.
                                PlayerPrefs.SetFloat("AudioTime", audio.time);
                            }
                            else iSelectCount++;
                        }
                    }
                    break;
                // This case has no Status check; holding it past ShootWait loads build index 0.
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
                // Any other tag clears the selection but leaves "bAim" as it was.
                default:
                    iBtnSelect = 0;
                    break;
            }
        }
        else
        {
            // A miss draws a 1000-unit white debug ray, drops the aim animation and clears the
            // selection.
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 1000f, Color.white);
            aniAim.SetBool("bAim", false);
            iBtnSelect = 0;
        }
        //----------------------------------------------------
    }

    /// <summary>
    /// An empty sprite array skips its button; otherwise sprite 0 is assigned.
    /// </summary>
    void DisableAllBtn()
    {
        if(BtnSprites1.Length > 0) BtnSpriteR1.sprite = BtnSprites1[0];
        if (BtnSprites2.Length > 0) BtnSpriteR2.sprite = BtnSprites2[0];
        if (BtnSprites3.Length > 0) BtnSpriteR3.sprite = BtnSprites3[0];
    }
    /// <summary>
    /// Destroys every found GameObject whose name contains "(Clone)", the suffix Unity adds to
    /// instantiated copies.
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
