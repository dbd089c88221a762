/*
 * Steps through a four-stage choice sequence by gaze: each frame a forward ray from this object is
 * tested, and the hit tag picks which button sprite is lit and which hold count runs. A tag only
 * responds while Status holds its expected value. When it has been held past ShootWait frames,
 * Prefab is spawned here with its RFX1_Target pointed at the matching button, and Status moves
 * from 0 to 1, then 2, then 3. iBtnSelect remembers the held target between frames so the count
 * survives only while the same target stays under the ray. Holding "主選單" loads scene 0 at any
 * stage.
 */
using UnityEngine;

 public class Plot5 : MonoBehaviour
{
    public bool bAim;

    /// <summary>
    /// Receives "bAim" = true while a handled tag is aimed at, and "bAim" = false only when the ray
    /// misses everything.
    /// </summary>
    Animator aniAim;

    public GameObject Btn1;
    /// <summary>
    /// Looked up from Btn1 in Start; every frame it is reset to BtnSprites1[0] and, while aimed,
    /// switched to BtnSprites1[1], so two sprites are required.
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
    /// 0 waits for "食堂", 1 waits for either "上課" or "逃課", 2 waits for "DOOR1B", and 3 is the end
    /// state.
    /// </summary>
    public int Status = 0;

    public GameObject Prefab;
    /// <summary>
    /// Tracks the last spawned effect so each new shot can replace it.
    /// </summary>
    private GameObject currentInstance;

    public GameObject Target;

    /// <summary>
    /// A frame count: with 100, setting the count to 1 on the first frame and adding one per frame
    /// fires on the 102nd frame of a continuous hold.
    /// </summary>
    public int ShootWait = 100;
    int iSelectCount = 0;
    /// <summary>
    /// 1, 2 and 3 for the three story tags, 5 for the door and 99 for the menu; 0 is the idle
    /// value.
    /// </summary>
    int iBtnSelect = 0;
    AudioSource audio;

    // Use this for initialization
    void Start()
    {
        aniAim = GetComponent<Animator>();

        // The three button references must be set, or Start stops at the first missing one.
        BtnSpriteR1 = Btn1.gameObject.GetComponent<SpriteRenderer>();
        BtnSpriteR2 = Btn2.gameObject.GetComponent<SpriteRenderer>();
        BtnSpriteR3 = Btn3.gameObject.GetComponent<SpriteRenderer>();
        iBtnSelect = 0;
        iSelectCount = 0;

        Status = 0;

        audio = this.GetComponent<AudioSource>();
        // Restarts the clip at the time stored under "AudioTime", or at 0 if no value has been
        // stored.
        audio.time = PlayerPrefs.GetFloat("AudioTime");
        audio.Play();
    }

    void Update()
    {
        // Inverting the single bit 8 gives a mask that hits every layer except layer 8.
        int layerMask = 1 << 8;
        layerMask = ~layerMask;

        // Clearing all highlights first means a button stays lit only in frames where the ray is
        // still on its tag.
        DisableAllBtn();

        RaycastHit hit;
        // Does the ray intersect any objects excluding the player layer
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, layerMask))
        {

            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
            Debug.Log(hit.transform.gameObject.tag.ToString());

            switch (hit.transform.gameObject.tag.ToString())
            {
                case "食堂":
                    if (Status == 0)
                    {
                        aniAim.SetBool("bAim", true);

                        BtnSpriteR1.sprite = BtnSprites1[1];

                        // A switch of target, a miss or an unknown tag restarts the count.
                        if (iBtnSelect != 1)
                        {
                            iBtnSelect = 1;
                            iSelectCount = 1;
                        }
                        else if (iSelectCount > ShootWait)
                        {
                            if (currentInstance != null)
                            {
                                // Destroys the previous effect and then every object whose name
                                // contains "(Clone)", all before the new Instantiate, so the fresh
                                // copy is not included.
                                Destroy(currentInstance);
                                RemoveClones();
                            }
                            currentInstance = Instantiate(Prefab);
                            // The copy is placed at the gaze origin; RFX1_Target below gives it
                            // the button to head for.
                            currentInstance.gameObject.transform.position = transform.position;

                            // If Prefab lacks RFX1_Target the copy gets no target, but Status
                            // still advances.
                            RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                            if (rxTarget != null)
                            {
                                rxTarget.Target = Btn1;
                            }
                            // The new Status makes this case's gate fail from the next frame on,
                            // so one hold fires one shot.
                            Status = 1;
                        }
                        else
                        {
                            iSelectCount = iSelectCount + 1;
                        }
                    }
                    break;

                case "上課":
                    if (Status == 1)
                    {
                        aniAim.SetBool("bAim", true);

                        BtnSpriteR2.sprite = BtnSprites2[1];
                        // "上課" and "逃課" share Status 1 and both lead to Status 2, so only the
                        // first choice to finish counts.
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

                case "逃課":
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

                case "DOOR1B":
                    // Only reachable once a choice has set Status 2; it uses code 5, so coming
                    // here from a choice target restarts the count.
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
                            // Final step; after this only the menu tag responds.
                            Status = 3;
                        }
                        else
                        {
                            iSelectCount = iSelectCount + 1;
                        }
                    }
                    break;

                // Has no Status check, so the menu can be taken at any stage.
                case "主選單":
                    aniAim.SetBool("bAim", true);

                    if (iBtnSelect != 99)
                    {
                        iBtnSelect = 99;
                        iSelectCount = 1;
                    }
                    else if (iSelectCount > ShootWait)
                    {
                        // Switches to build index 0; nothing is reset because this scene is
                        // unloaded.
                        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
                    }
                    else
                    {
                        iSelectCount = iSelectCount + 1;
                    }
                    break;

                default:
                    // An unhandled tag clears the held target, so returning to a real target
                    // starts counting again.
                    iBtnSelect = 0;
                    break;
            }
        }
        else
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 1000, Color.white);
            // Only a full miss turns "bAim" off.
            aniAim.SetBool("bAim", false);
            iBtnSelect = 0;
        }


    }

    void DisableAllBtn()
    {
        // Resets the three lit-able buttons to sprite 0; Btn4 has no renderer here.
        BtnSpriteR1.sprite = BtnSprites1[0];
        BtnSpriteR2.sprite = BtnSprites2[0];
        BtnSpriteR3.sprite = BtnSprites3[0];
    }

    private void RemoveClones()
    {
        // Walks every active GameObject in the scene, which costs more as the scene grows; it runs
        // only when an earlier effect is being replaced.
        GameObject[] allObjects = GameObject.FindObjectsOfType<GameObject>();
        foreach (GameObject obj in allObjects)
        {
            // Instantiated objects carry "(Clone)" in their names, so every such copy is removed,
            // whoever created it.
            if (obj.name.Contains("(Clone)"))
            {
                Destroy(obj);
            }
        }
    }
}
