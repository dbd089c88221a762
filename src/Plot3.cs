/*
 * A forward ray's hit tag selects a case each frame. Holding the ray on one responding tag for
 * more than ShootWait frames spawns Prefab here, points its RFX1_Target at the matching button and
 * advances Status. "教十楼" answers at Status 0 and leads to 1; "從後門" and "從前門" both answer at 1 and
 * lead to 2. Button highlights are reset every frame and reapplied only for the tag being hit.
 * "主選單" loads scene 0 at any stage, and the music resumes from "AudioTime".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Plot3 : MonoBehaviour
{
    public bool bAim;
    private Animator aniAim;
    public GameObject Btn1;
    SpriteRenderer BtnSpriteR1;
    public Sprite[] BtnSprites1;
    public GameObject Btn2;
    SpriteRenderer BtnSpriteR2;
    public Sprite[] BtnSprites2;
    public GameObject Btn3;
    SpriteRenderer BtnSpriteR3;
    /// <summary>
    /// Index 0 is the idle sprite and index 1 the highlight, so each array needs at least two
    /// entries.
    /// </summary>
    public Sprite[] BtnSprites3;
    /// <summary>
    /// Start does not reset this field, so it begins at its serialized value. If that value is not
    /// 0, "教十楼" never responds.
    /// </summary>
    public int Status;
    /// <summary>
    /// Counted in frames: the first frame on a target sets the count to 1, and with 100 the
    /// selection fires on frame 102.
    /// </summary>
    public int ShootWait = 100;

    //---------------------------------
    public GameObject Prefab;
    private GameObject currentInstance;
    public GameObject Target;
    int iSelectCount;
    /// <summary>
    /// Holds the previous frame's case: 1 to 3 for the choices, 99 for the menu and 0 for none.
    /// </summary>
    int iBtnSelect;
    AudioSource audio;
    //---------------------------------
    void Start()
    {
        aniAim = GetComponent<Animator>();
        BtnSpriteR1 = Btn1.gameObject.GetComponent<SpriteRenderer>();
        BtnSpriteR2 = Btn2.gameObject.GetComponent<SpriteRenderer>();
        BtnSpriteR3 = Btn3.gameObject.GetComponent<SpriteRenderer>();

        //---------------------------------
        iBtnSelect = 0;
        iSelectCount = 0;
        audio = GetComponent<AudioSource>();
        // An absent key reads as 0, so playback then starts at the beginning.
        audio.time = PlayerPrefs.GetFloat("AudioTime");
        audio.Play();
        //---------------------------------
    }

    void Update()
    {
        // 1 << 8 is 256. Inverting it lets the ray hit every layer except 8.
        int layerMask = 1 << 8;
        layerMask = ~layerMask;
        RaycastHit hit;

        // All three buttons return to sprite 0 before the ray test, so a highlight lasts only
        // while its tag is hit.
        DisableAllBtn();
        //---------------------------------
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, layerMask))
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
            Debug.Log(hit.transform.gameObject.tag.ToString());
            switch (hit.transform.gameObject.tag.ToString())
            {
                case "教十楼":
                    if (Status == 0)
                    {
                        aniAim.SetBool("bAim", true);
                        //---------------------------------
                        BtnSpriteR1.sprite = BtnSprites1[1];
                        // A new target restarts the count at 1, and only consecutive frames on one
                        // case accumulate.
                        if (iBtnSelect != 1)
                        {
                            iBtnSelect = 1;
                            iSelectCount = 1;
                        }
                        else
                        {
                            // The count reaches 101 after 101 frames on the case, and this test
                            // passes on the frame after.
                            if (iSelectCount > ShootWait)
                            {
                                // The old instance and every "(Clone)" object are removed before
                                // the new spawn; on the first selection currentInstance is null
                                // and nothing is removed.
                                if (currentInstance != null)
                                {
                                    Destroy(currentInstance);
                                    RemoveClones();
                                }
                                currentInstance = Instantiate(Prefab);
                                currentInstance.gameObject.transform.position = this.transform.position;
                                RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                                if (rxTarget != null) rxTarget.Target = Btn1;
                                // Moving to Status 1 disables this case and enables the two door
                                // choices.
                                Status = 1;
                            }
                            else iSelectCount++;
                        }
                    }

                    break;
                // "從後門" and "從前門" both answer at Status 1 and both lead to Status 2, so the first
                // one held long enough is taken and the other then stops responding.
                case "從後門":
                    if (Status == 1)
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
                                Status = 2;
                            }
                            else iSelectCount++;
                        }
                    }

                    break;
                case "從前門":
                    if (Status == 1)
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
                                Status = 2;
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

                // An unlisted tag clears the selection without changing "bAim".
                default:
                    iBtnSelect = 0;
                    break;
            }
        }
        else
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 1000f, Color.white);
            // On a miss the selection is cleared, so looking back at the same target starts a new
            // count.
            aniAim.SetBool("bAim", false);
            iBtnSelect = 0;
        }
        //----------------------------------------------------
    }

    /// <summary>
    /// Assigns sprite 0 to the three renderers fetched in Start.
    /// </summary>
    void DisableAllBtn()
    {
        BtnSpriteR1.sprite = BtnSprites1[0];
        BtnSpriteR2.sprite = BtnSprites2[0];
        BtnSpriteR3.sprite = BtnSprites3[0];
    }
    /// <summary>
    /// Destroys every found GameObject whose name contains "(Clone)", the suffix Unity gives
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
