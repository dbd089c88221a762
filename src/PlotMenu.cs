/*
 * Runs a menu chosen by aiming: each frame a ray is cast along this object's forward axis, and the
 * tag of whatever it hits picks one of five options. Keeping the ray on the same option raises a
 * frame counter until it passes ShootWait. Then Prefab is spawned at this object's position and
 * given the matching button as its target, and Status becomes 1 so the tagged options stop
 * reacting. Sprite highlights are wiped at the start of each frame and set again only for the
 * option under the ray. The Animator's bAim flag marks whether an option is being aimed at.
 */
using UnityEngine;

public class PlotMenu : MonoBehaviour
{
    public bool bAim;
    Animator aniAim;
    Animator aniBtn1;
    Animator aniBtn2;
    Animator aniBtn3;
    public GameObject Btn1;
    public GameObject Btn2;
    public GameObject Btn3;
    public GameObject Btn4;
    public GameObject Btn5;
    SpriteRenderer BtnSpriteR1;
    /// <summary>
    /// Each BtnSprites array is read at index 0 for the idle look and index 1 for the aimed look,
    /// so each needs at least two entries.
    /// </summary>
    public Sprite[] BtnSprites1;
    SpriteRenderer BtnSpriteR2;
    public Sprite[] BtnSprites2;
    SpriteRenderer BtnSpriteR3;
    public Sprite[] BtnSprites3;
    SpriteRenderer BtnSpriteR4;
    public Sprite[] BtnSprites4;

    /// <summary>
    /// Frames the ray must stay on one option before it fires. The counter has to exceed this
    /// value, so with 100 the spawn comes on the 102nd consecutive frame.
    /// </summary>
    public int ShootWait = 100;
    /// <summary>
    /// At 0 the options can be aimed at and chosen. Every tagged case sets it to 1 after spawning,
    /// and while it is 1 those cases skip the highlight, the aim flag and the counting.
    /// </summary>
    public int Status = 0;
    /// <summary>
    /// Option the ray rested on last frame: 1 to 5 for the tagged options, or 0 after a miss or any
    /// other tag.
    /// </summary>
    public int iBtnSelect;

    public GameObject Prefab;
    /// <summary>
    /// Most recent spawn. Unity's overloaded null check treats it as null once it has been
    /// destroyed.
    /// </summary>
    private GameObject currentInstance;
    public GameObject Target;
    /// <summary>
    /// Consecutive frames spent on the option in iBtnSelect, starting at 1 on the first frame.
    /// </summary>
    int iSelectCount;
    bool bSelectCount;

    /// <summary>
    /// Caches components from the buttons. Btn1 to Btn4 must each carry a SpriteRenderer and this
    /// object an Animator, or Update and DisableAllBtn fail on null.
    /// </summary>
    void Start()
    {
        aniAim = GetComponent<Animator>();
        aniBtn1 = Btn1.gameObject.GetComponent<Animator>();
        aniBtn2 = Btn2.gameObject.GetComponent<Animator>();
        aniBtn3 = Btn3.gameObject.GetComponent<Animator>();
        BtnSpriteR1 = Btn1.gameObject.GetComponent<SpriteRenderer>();
        BtnSpriteR2 = Btn2.gameObject.GetComponent<SpriteRenderer>();
        BtnSpriteR3 = Btn3.gameObject.GetComponent<SpriteRenderer>();
        BtnSpriteR4 = Btn4.gameObject.GetComponent<SpriteRenderer>();
        iBtnSelect = 0;
        iSelectCount = 0;
        bSelectCount = false;

        // Status starts at 0 whatever the Inspector holds, so the menu begins selectable.
        Status = 0;
    }
    void Update()
    {
        //進行光追蹤，射中指定物件A才繼續往下執行
        int layerMask = 1 << 8;
        //這邊的Mask意思是忽略Layer 8圖層中的Object 所以要做~
        layerMask = ~layerMask;
        RaycastHit hit;
        // Clearing every highlight before the raycast means a button keeps its aimed sprite only
        // on frames where the ray still hits it.
        DisableAllBtn();
        // The ray has no length limit. The mask 1 << 8 is 256, and inverting it keeps every layer
        // bit except layer 8.
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, layerMask))
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
            // The five tagged cases repeat the same steps and differ only in sprite renderer,
            // option number and target button.
            switch (hit.transform.gameObject.tag)
            {
                case "BTN1":
                    if (Status == 0)
                    {
                        aniAim.SetBool("bAim", true);
                        BtnSpriteR1.sprite = BtnSprites1[1];
                        // Moving onto this option restarts the count at 1 instead of carrying over
                        // frames from another option.
                        if (iBtnSelect != 1)
                        {
                            iBtnSelect = 1;
                            iSelectCount = 1;
                        }
                        else
                        {
                            // The count only rises while the same tag stays under the ray; a miss,
                            // an untagged object or another option starts it over.
                            if (iSelectCount > ShootWait)
                            {
                                // If the last spawn still exists, it and every object whose name
                                // contains "(Clone)" are destroyed before the new spawn.
                                // Instantiate adds that suffix to copies, so earlier spawns and
                                // other instantiated objects in the scene are removed as well.
                                if (currentInstance != null)
                                {
                                    Destroy(currentInstance);
                                    RemoveClones();
                                }
                                // The new Prefab appears at the ray's origin. The aimed button is
                                // handed to its RFX1_Target component when it has one.
                                currentInstance = Instantiate(Prefab);
                                currentInstance.gameObject.transform.position = transform.position;
                                RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                                if (rxTarget != null)
                                {
                                    rxTarget.Target = Btn1;
                                }
                                // Setting Status to 1 makes one dwell spawn at most once, until
                                // Status returns to 0.
                                Status = 1;
                            }
                            else iSelectCount++;
                        }
                    }
                    break;
                case "BTN2":
                    if (Status == 0)
                    {
                        aniAim.SetBool("bAim", true);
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
                                currentInstance.gameObject.transform.position = transform.position;
                                RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                                if (rxTarget != null)
                                {
                                    rxTarget.Target = Btn2;
                                }
                                Status = 1;
                            }
                            else iSelectCount++;
                        }
                    }
                    break;
                case "BTN3":
                    if (Status == 0)
                    {
                        aniAim.SetBool("bAim", true);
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
                                currentInstance.gameObject.transform.position = transform.position;
                                RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                                if (rxTarget != null)
                                {
                                    rxTarget.Target = Btn3;
                                }
                                Status = 1;
                            }
                            else iSelectCount++;
                        }
                    }
                    break;
                case "離開":
                    if (Status == 0)
                    {
                        aniAim.SetBool("bAim", true);
                        BtnSpriteR4.sprite = BtnSprites4[1];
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
                                currentInstance.gameObject.transform.position = transform.position;
                                RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                                if (rxTarget != null)
                                {
                                    rxTarget.Target = Btn4;
                                }
                                Status = 1;
                            }
                            else iSelectCount++;
                        }
                    }
                    break;
                case "關於":
                    if (Status == 0)
                    {
                        aniAim.SetBool("bAim", true);
                        // This option has no sprite to swap, so only the aim flag and the counter
                        // respond to it.
                        if (iBtnSelect != 5)
                        {
                            iBtnSelect = 5;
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
                                currentInstance.gameObject.transform.position = transform.position;
                                RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                                if (rxTarget != null)
                                {
                                    rxTarget.Target = Btn5;
                                }
                                Status = 1;
                            }
                            else iSelectCount++;
                        }
                    }
                    break;
                default:
                    // Any other tag clears the selection, so the next aimed option counts from 1.
                    // bAim is left as it was.
                    iBtnSelect = 0;
                    break;
            }
        }
        else
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 1000, Color.white);
            // The aim animation is only cleared when the ray hits nothing at all.
            aniAim.SetBool("bAim", false);
            iBtnSelect = 0;
        }
    }
    /// <summary>
    /// Sets Btn1 to Btn4 back to sprite index 0.
    /// </summary>
    void DisableAllBtn()
    {
        BtnSpriteR1.sprite = BtnSprites1[0];
        BtnSpriteR2.sprite = BtnSprites2[0];
        BtnSpriteR3.sprite = BtnSprites3[0];
        BtnSpriteR4.sprite = BtnSprites4[0];
    }
    /// <summary>
    /// Scans the loaded active GameObjects and destroys each one whose name contains "(Clone)",
    /// whatever script created it. Destroy takes effect at the end of the frame.
    /// </summary>
    void RemoveClones()
    {
        GameObject[] objects = Object.FindObjectsOfType<GameObject>();
        foreach (GameObject obj in objects)
        {
            if (obj.name.Contains("(Clone)"))
            {
                Destroy(obj);
            }
        }
    }
}
