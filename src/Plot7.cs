/*
 * Runs a gaze-held choice sequence with four lit-able buttons: each frame a forward ray skips
 * layer 8, and the hit tag picks the button to light and the hold count to advance. A tag reacts
 * only at its Status value. Holding it past ShootWait frames spawns Prefab here, aims its
 * RFX1_Target at the matching button and moves Status from 0 to 1, then 2, then 3. Three choice
 * tags share Status 1, and "主選單" only acts at Status 2, where it fires toward Btn5 rather than
 * loading a scene. iBtnSelect and iSelectCount carry the hold between frames, and DisableAllBtn
 * clears the highlights first.
 */
using UnityEngine;

public class Plot7 : MonoBehaviour
{
    public bool bAim;

    /// <summary>
    /// Gets "bAim" = true while a handled tag at the right Status is aimed at, and false only when
    /// the ray hits nothing.
    /// </summary>
    Animator aniAim;

    public GameObject Btn1;
    /// <summary>
    /// Cached from Btn1 in Start; DisableAllBtn puts BtnSprites1[0] on it and the first case puts
    /// BtnSprites1[1], so the array needs two entries. The same holds for buttons 2 to 4.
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
    SpriteRenderer BtnSpriteR4;
    public Sprite[] BtnSprites4;

    /// <summary>
    /// Only a target for the last shot; it has no sprite renderer and is never highlighted.
    /// </summary>
    public GameObject Btn5;
    

    /// <summary>
    /// 0 waits for "足球場", 1 waits for one of three choice tags, 2 waits for "主選單", and 3 ends the
    /// sequence.
    /// </summary>
    public int Status = 0;

    public GameObject Prefab;
    /// <summary>
    /// Keeps the last spawned effect so the next shot can destroy it first.
    /// </summary>
    private GameObject currentInstance;

    public GameObject Target;

    /// <summary>
    /// Counted in frames: at 100 the first aimed frame sets the count to 1, and the shot fires on
    /// the 102nd frame, when the count reads 101.
    /// </summary>
    public int ShootWait = 100;
    int iSelectCount = 0;
    /// <summary>
    /// 1 to 5 name the five handled tags; 0 means idle, so the next matching frame starts counting
    /// from 1.
    /// </summary>
    int iBtnSelect = 0;
    AudioSource audio;

    // Use this for initialization
    void Start()
    {
        aniAim = GetComponent<Animator>();

        // Btn1 to Btn4 must all be assigned, or Start throws before the audio plays.
        BtnSpriteR1 = Btn1.gameObject.GetComponent<SpriteRenderer>();
        BtnSpriteR2 = Btn2.gameObject.GetComponent<SpriteRenderer>();
        BtnSpriteR3 = Btn3.gameObject.GetComponent<SpriteRenderer>();
        BtnSpriteR4 = Btn4.gameObject.GetComponent<SpriteRenderer>();
        iBtnSelect = 0;
        iSelectCount = 0;

        Status = 0;
        audio = this.GetComponent<AudioSource>();
        // The clip resumes from the stored "AudioTime", or starts at 0 if no value exists.
        audio.time = PlayerPrefs.GetFloat("AudioTime");
        audio.Play();
    }

    void Update()
    {
        // Inverting bit 8 gives a mask that lets the ray hit every layer except layer 8.
        int layerMask = 1 << 8;
        layerMask = ~layerMask;

        // Resets come before the raycast so that only the button still under the ray stays lit
        // this frame.
        DisableAllBtn();

        RaycastHit hit;
        // Does the ray intersect any objects excluding the player layer
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, layerMask))
        {

            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
            Debug.Log(hit.transform.gameObject.tag.ToString());

            switch (hit.transform.gameObject.tag.ToString())
            {
                case "足球場":
                    if (Status == 0)
                    {
                        aniAim.SetBool("bAim", true);

                        BtnSpriteR1.sprite = BtnSprites1[1];

                        // Switching targets or looking away restarts the count from 1.
                        if (iBtnSelect != 1)
                        {
                            iBtnSelect = 1;
                            iSelectCount = 1;
                        }
                        else if (iSelectCount > ShootWait)
                        {
                            if (currentInstance != null)
                            {
                                // The old effect and every "(Clone)" object go before Instantiate,
                                // so the new copy is not caught; the first shot has nothing to
                                // remove.
                                Destroy(currentInstance);
                                RemoveClones();
                            }
                            currentInstance = Instantiate(Prefab);
                            // The effect spawns at the gaze origin and is aimed at a button
                            // through RFX1_Target.
                            currentInstance.gameObject.transform.position = transform.position;

                            // A Prefab without RFX1_Target spawns with no target, and Status still
                            // moves on.
                            RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                            if (rxTarget != null)
                            {
                                rxTarget.Target = Btn1;
                            }
                            // Changing Status closes this case's gate, so holding on does not fire
                            // again.
                            Status = 1;
                        }
                        else
                        {
                            iSelectCount = iSelectCount + 1;
                        }
                    }
                    break;

                case "為球隊說話":
                    if (Status == 1)
                    {
                        aniAim.SetBool("bAim", true);

                        // All three choice cases need Status 1 and set Status 2, so whichever is
                        // held long enough first shuts out the other two.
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

                case "為社團說話":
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

                case "買了個瓜":
                    if (Status == 1)
                    {
                        aniAim.SetBool("bAim", true);

                        // The fourth button has its own renderer and sprites, so this choice
                        // lights up separately from the other two.
                        BtnSpriteR4.sprite = BtnSprites4[1];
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
                            Status = 2;
                        }
                        else
                        {
                            iSelectCount = iSelectCount + 1;
                        }
                    }
                    break;

                case "主選單":
                    // Unlike a menu case with no gate, this one only responds at Status 2, after a
                    // choice has been made.
                    if (Status == 2)
                    {
                        aniAim.SetBool("bAim", true);

                       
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
                                // The last shot goes to Btn5, which has no sprite to highlight.
                                rxTarget.Target = Btn5;
                            }
                            // Status 3 is final; no case accepts it, so later aiming only moves
                            // the animation and the held code.
                            Status = 3;
                        }
                        else
                        {
                            iSelectCount = iSelectCount + 1;
                        }
                    }
                    break;

                default:
                    // Unknown tags clear the held code, so returning to a target restarts its
                    // count, while "bAim" keeps its value.
                    iBtnSelect = 0;
                    break;
            }
        }
        else
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 1000, Color.white);
            // Only a complete miss turns "bAim" off.
            aniAim.SetBool("bAim", false);
            iBtnSelect = 0;
        }


    }

    void DisableAllBtn()
    {
        // Resets all four renderers to sprite 0; each of the four arrays must have at least one
        // entry.
        BtnSpriteR1.sprite = BtnSprites1[0];
        BtnSpriteR2.sprite = BtnSprites2[0];
        BtnSpriteR3.sprite = BtnSprites3[0];
        BtnSpriteR4.sprite = BtnSprites4[0];
    }


    private void RemoveClones()
    {
        // Walks every active GameObject, so its cost grows with the scene; it runs only when an
        // older effect is being replaced.
        GameObject[] allObjects = GameObject.FindObjectsOfType<GameObject>();
        foreach (GameObject obj in allObjects)
        {
            // Unity adds "(Clone)" to instantiated names, so every copy in the scene is destroyed,
            // including ones made by other scripts.
            if (obj.name.Contains("(Clone)"))
            {
                Destroy(obj);
            }
        }
    }
}
