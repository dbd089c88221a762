/*
 * Runs a single-option form of the aim menu: each frame a ray along this object's forward axis
 * looks for an object tagged BACKHOME, highlights Btn1 while it is hit and counts consecutive
 * frames on it. Past 200 frames, Prefab is spawned at this object's position with Btn1 as its
 * target, and Status becomes 1 so the option stops reacting.
 */
using UnityEngine;

public class PlotVideo : MonoBehaviour
{
    public bool bAim;
    Animator aniAim;
    public GameObject Btn1;
    SpriteRenderer BtnSpriteR1;
    public Sprite[] BtnSprites1;

    /// <summary>
    /// Start does not reset this, so it keeps its Inspector value; a scene saved with 1 starts with
    /// the option inert.
    /// </summary>
    public int Status = 0;
    public int iBtnSelect;

    public GameObject Prefab;
    private GameObject currentInstance;
    public GameObject Target;
    int iSelectCount;
    bool bSelectCount;
    void Start()
    {
        aniAim = GetComponent<Animator>();
        BtnSpriteR1 = Btn1.gameObject.GetComponent<SpriteRenderer>();
        iBtnSelect = 0;
        iSelectCount = 0;
        bSelectCount = false;
    }
    void Update()
    {
        //進行光追蹤，射中指定物件A才繼續往下執行
        int layerMask = 1 << 8;
        //這邊的Mask意思是忽略Layer 8圖層中的Object 所以要做~
        layerMask = ~layerMask;
        // Resets Btn1 to sprite index 0 each frame. BtnSprites1 needs at least two entries, since
        // index 1 marks the aimed state.
        DisableAllBtn();
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, layerMask))
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
            switch (hit.transform.gameObject.tag)
            {
                case "BACKHOME":
                    if (Status == 0)
                    {
                        aniAim.SetBool("bAim", true);
                        BtnSpriteR1.sprite = BtnSprites1[1];
                        if (iBtnSelect != 1)
                        {
                            iBtnSelect = 1;
                            iSelectCount = 1;
                        }
                        else
                        {
                            // The count starts at 1 and must exceed the fixed 200, so the spawn
                            // comes on the 202nd consecutive frame on BACKHOME.
                            if (iSelectCount > 200)
                            {
                                // An existing spawn and every object whose name contains "(Clone)"
                                // are removed before the new Prefab is created.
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
                                    rxTarget.Target = Btn1;
                                }
                                Status = 1;
                            }
                            else iSelectCount++;
                        }
                    }
                    break;
                default:
                    // Any other tag restarts the count for the next look at BACKHOME but leaves
                    // bAim unchanged.
                    iBtnSelect = 0;
                    break;
            }
        }
        else
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 1000, Color.white);
            aniAim.SetBool("bAim", false);
            iBtnSelect = 0;
        }
    }
    void DisableAllBtn()
    {
        BtnSpriteR1.sprite = BtnSprites1[0];
    }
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
