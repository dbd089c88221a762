/*
 * Each frame a ray is cast forward from this object, and the tag it hits decides which button is
 * highlighted and which choice is being counted. Holding the ray on one responding tag for more
 * than ShootWait frames spawns Prefab here, points its RFX1_Target at the matching button and
 * advances Status. Status gates which tags respond: "宿舍樓" at 0, the two alternatives at 1, and the
 * two door tags at 2. iBtnSelect and iSelectCount carry the dwell state between frames, and a miss
 * or an unlisted tag resets it. "主選單" loads scene 0 at any stage, and the music resumes from the
 * PlayerPrefs "AudioTime" value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Plot1 : MonoBehaviour
{
	public bool bAim;
	/// <summary>
	/// Its "bAim" parameter goes true when a responding tag is hit and false only when the ray hits
	/// nothing, so an unlisted tag or a failed Status check leaves it as it was.
	/// </summary>
	private Animator aniAim;
    public GameObject Btn1;
    SpriteRenderer BtnSpriteR1;
    /// <summary>
    /// Index 0 is used as the idle sprite and index 1 as the highlight, so each BtnSprites array
    /// needs at least two entries.
    /// </summary>
    public Sprite[] BtnSprites1;
    public GameObject Btn2;
    SpriteRenderer BtnSpriteR2;
    public Sprite[] BtnSprites2;
    public GameObject Btn3;
    SpriteRenderer BtnSpriteR3;
    public Sprite[] BtnSprites3;
    /// <summary>
    /// Btn4 and Btn5 have no sprites in this class; they are used only as effect targets for the
    /// two door choices.
    /// </summary>
    public GameObject Btn4;
    public GameObject Btn5;
    /// <summary>
    /// Set to 0 in Start and raised to 1, 2 and 3 as selections complete; each case compares it, so
    /// only the current stage's choices respond.
    /// </summary>
    public int Status;
	/// <summary>
	/// Counted in frames, not seconds. With 100, the first frame on a target sets the count to 1,
	/// frames 2 to 101 raise it to 101, and frame 102 triggers the selection.
	/// </summary>
	public int ShootWait = 100;

	//---------------------------------
	public GameObject Prefab;
	private GameObject currentInstance;
	public GameObject Target;
	int iSelectCount;
	/// <summary>
	/// Holds the case hit on the previous frame: 0 for none, 1 to 5 for the choices, 99 for the
	/// menu. iSelectCount counts consecutive frames on it.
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
        Status = 0;
        audio = GetComponent<AudioSource>();
        // PlayerPrefs.GetFloat returns 0 when the key is absent, so the track then starts from the
        // beginning.
        audio.time = PlayerPrefs.GetFloat("AudioTime");
        audio.Play();
        //---------------------------------
    }

	void Update()
	{
		// 1 << 8 is 256, the bit for layer 8. Inverting it selects every layer except 8, so the
		// ray passes through objects on that layer.
		int layerMask = 1 << 8;
		layerMask = ~layerMask;
		RaycastHit hit;

        // Buttons are reset to idle before the ray test, so a highlight set below lasts only for
        // frames in which its tag is still hit.
        DisableAllBtn();
        //---------------------------------
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit,Mathf.Infinity, layerMask))
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
            Debug.Log(hit.transform.gameObject.tag.ToString());
			switch (hit.transform.gameObject.tag.ToString())
			{
                // This is the first stage: it responds only at Status 0 and leads to Status 1.
                case "宿舍樓":
                    if (Status == 0)
                    {
                        aniAim.SetBool("bAim", true);
                        //---------------------------------
                        BtnSpriteR1.sprite = BtnSprites1[1];
                        // A change of target restarts the count at 1, so only consecutive frames
                        // on the same case reach the threshold.
                        if (iBtnSelect != 1)
                        {
                            iBtnSelect = 1;
                            iSelectCount = 1;
                        }
                        else
                        {
                            if (iSelectCount > ShootWait)
                            {
                                // On the first selection currentInstance is null and no cleanup
                                // runs. RemoveClones runs before Instantiate, so the new "(Clone)"
                                // instance is not removed.
                                if (currentInstance != null)
                                {
                                    Destroy(currentInstance);
                                    RemoveClones();
                                }
                                currentInstance = Instantiate(Prefab);
                                currentInstance.gameObject.transform.position = this.transform.position;
                                // If the spawned prefab has an RFX1_Target, its Target is set to
                                // the chosen button. Without one, the instance is still placed at
                                // this object's position.
                                RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                                if (rxTarget != null) rxTarget.Target = Btn1;
                                // Once Status changes, this case's check fails, so holding the aim
                                // here does nothing more.
                                Status = 1;
                            }
                            else iSelectCount++;
                        }
                    }

                    break;
                // "起床" and "繼續睡" both answer at Status 1 and both lead to Status 2, so whichever
                // is held long enough first is taken.
                case "起床":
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
                case "繼續睡":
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

                // Both door tags respond at Status 2 and end at Status 3, aiming the effect at
                // Btn4 or Btn5 respectively.
                case "DOOR2":
                    if (Status == 2)
                    {
                        aniAim.SetBool("bAim", true);
                        //---------------------------------

                        BtnSpriteR3.sprite = BtnSprites3[1];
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
                                Status = 3;
                            }
                            else iSelectCount++;
                        }
                    }
                    break;

                case "DOOR1":
                    if (Status == 2)
                    {
                        aniAim.SetBool("bAim", true);
                        //---------------------------------

                        BtnSpriteR3.sprite = BtnSprites3[1];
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
                                currentInstance.gameObject.transform.position = this.transform.position;
                                RFX1_Target rxTarget = currentInstance.GetComponent<RFX1_Target>();
                                if (rxTarget != null) rxTarget.Target = Btn5;
                                Status = 3;
                            }
                            else iSelectCount++;
                        }
                    }
                    break;


                // This case has no Status check, so it works at every stage. Build index 0 is the
                // first scene in the build list.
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

                // Clears the selection so the next responding target counts from 1, but leaves
                // "bAim" unchanged.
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
    /// Only the three renderers fetched in Start are reset; Btn4 and Btn5 are not touched.
    /// </summary>
    void DisableAllBtn()
    {
        BtnSpriteR1.sprite = BtnSprites1[0];
        BtnSpriteR2.sprite = BtnSprites2[0];
        BtnSpriteR3.sprite = BtnSprites3[0];
    }
    /// <summary>
    /// Destroys every GameObject returned by FindObjectsOfType whose name contains "(Clone)", the
    /// suffix Unity gives instantiated copies, whichever script created them.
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
