/*
 * Runs a gaze search. Each frame, a ray along this object's forward axis picks the nearest tagged
 * object, and holding the aim on a listed tag past ShootWait frames records that building as
 * found. Recording hides the building's Btn entry, sets its bBuilding flag and asks the
 * UpdateBoard on Board to draw the marker with the same index. FoundNo rises once per shown Btn
 * slot, and reaching TotalSearch turns Door on. The flags travel between scenes through
 * PlayerPrefs: BackupMarkers writes them just before the DOOR1 target loads scene 1, and
 * RefreshMarkers reads them back in Start so the board shows earlier finds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Collector : MonoBehaviour
{
    /// <summary>
    /// Number of aim frames before a target fires. The test is iSelectCount &gt; ShootWait, so with
    /// 100 the action happens on the 102nd consecutive listed-tag frame: counts 0 to 100 each add
    /// one, then 101 passes.
    /// </summary>
    public int ShootWait = 100;
    /// <summary>
    /// Must carry a SpriteRenderer. It is fetched once in Start, and Update swaps its sprite.
    /// </summary>
    public GameObject Aim;
    /// <summary>
    /// Index 0 is shown on a miss and index 1 while the ray is on any listed tag, so at least two
    /// entries are needed.
    /// </summary>
    public Sprite[] AimSprites;
    private SpriteRenderer AimSpriteR;
    /// <summary>
    /// Targets to find in this scene; the array length becomes TotalSearch. Each listed tag uses a
    /// fixed slot from 0 to 5, and every slot used by a tag the ray can reach must exist. Many tags
    /// share a slot. A null slot adds to FoundNo on every completed aim.
    /// </summary>
    public GameObject[] Btn;
    /// <summary>
    /// Only ever switched on, by the check at the end of Update; this class never switches it off.
    /// </summary>
    public GameObject Door;
    public int ViewNo = 1;
    /// <summary>
    /// Overwritten with Btn.Length in Start, so an inspector value has no effect.
    /// </summary>
    public int TotalSearch;
    /// <summary>
    /// Counts Btn slots hidden in this scene. Markers restored from PlayerPrefs in Start do not add
    /// to it.
    /// </summary>
    public int FoundNo;
    /// <summary>
    /// Found flag per building number, saved under PlayerPrefs keys "B" plus the index. Tags write
    /// indices 0 to 29, 31 and 32, so the array needs at least 33 entries if all of them can be
    /// hit.
    /// </summary>
    public bool[] bBuilding;
    /// <summary>
    /// Frames spent aimed at listed tags. It is reset when the ray misses or hits an unlisted tag,
    /// but not when it moves to another listed tag.
    /// </summary>
    public int iSelectCount;
    /// <summary>
    /// Must hold an UpdateBoard component. It is looked up again on every SetMarker call.
    /// </summary>
    public GameObject Board;
    // Start is called before the first frame update
    void Start()
    {
        // Read before anything is hidden. With an empty Btn, TotalSearch is 0 and Door turns on in
        // the first Update.
        TotalSearch = Btn.Length;
        FoundNo = 0;
        // Clears values set in the inspector, then shows the board saved before the last load.
        DisableBuildings();
        RefreshMarkers();
        iSelectCount = 0;
        // Update writes to this renderer on every hit or miss, so it has to be set here; Start
        // runs before the first Update.
        AimSpriteR = Aim.gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Bit 8 is set and then inverted, so the ray tests every layer except layer 8. Objects on
        // that layer neither block nor trigger the aim.
        int layer_mask = 1 << 8;
        layer_mask = ~layer_mask;
        RaycastHit hit;
        // Same direction as transform.forward, with no length limit. Only the nearest hit is
        // reported.
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, layer_mask))
        {
            // Visible in the Scene view only, and stops at the hit point.
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
            // hit.transform belongs to the Rigidbody when the hit collider has one, so the tag is
            // read from that object.
            Debug.Log(hit.transform.gameObject.tag.ToString());
            // Tags must match these strings exactly. A tag with no case leaves the sprite as it was
            // and resets iSelectCount.
            switch(hit.transform.gameObject.tag.ToString())
            {
                // Slot 0 is shared by ten tags: 行政樓, A座, C座, 教三樓, 研究生公寓, 電氣與電子工程學院, 網球場, 足球場,
                // 學教工宿舍 and 第一學生食堂. Unless the slot is null, only the first of them completed in a
                // scene raises FoundNo, while each still sets its own building index.
                case "行政樓":
                     AimSpriteR.sprite = AimSprites[1];
                     // A completed aim adds to FoundNo only while its Btn slot is still shown (a null
                     // slot always counts), so holding the aim on a marked target does not raise it.
                     if (iSelectCount > ShootWait)
                     {
                        if (Btn[0] == null || Btn[0].activeSelf) FoundNo++;
                        if (Btn[0] != null)
                        {
                            Btn[0].gameObject.SetActive(false);
                        }
                        // Set on every completed aim, even when the slot was already hidden, so
                        // the flag records the building rather than the slot.
                        bBuilding[6] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(6);
                        // After the reset, a held aim fires again 102 frames later. It sets the
                        // same flag and marker again and leaves FoundNo unchanged.
                        iSelectCount = 0;
                
                     } else {
                        iSelectCount++;
                    }
                   
                    break;

                // Slot 1 is shared by ten tags: 校醫院, B座, E座, 教四樓, 學生公寓4號樓, 第三學生食堂, 籃球場, 教五樓,
                // 學生公寓14號樓 and 學生公寓.
                case "校醫院":
                    AimSpriteR.sprite = AimSprites[1];
                    if (iSelectCount > ShootWait)
                     {
                        if (Btn[1] == null || Btn[1].activeSelf) FoundNo++;
                        if (Btn[1] != null)
                        {
                            Btn[1].gameObject.SetActive(false);
                        }
                         bBuilding[8] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(8);
                        iSelectCount  = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                // Slot 2 serves six tags: 成教樓, 教二樓, F座, 學生公寓3號樓, 學生公寓9號樓 and 學生公寓2號樓.
                case "成教樓":
                     AimSpriteR.sprite = AimSprites[1];
                    if (iSelectCount > ShootWait)
                     {
                        if (Btn[2] == null || Btn[2].activeSelf) FoundNo++;
                        if (Btn[2] != null)
                        {
                            Btn[2].gameObject.SetActive(false);
                        }
                         bBuilding[5] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(5);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                // Slot and building index are independent here: this tag hides slot 3 but sets
                // marker 0. Slot 3 is also used by 禮堂 and 學生公寓10號樓.
                case "教一樓":
                     AimSpriteR.sprite = AimSprites[1];
                     if (iSelectCount > ShootWait) 
                     {  
                        if (Btn[3] == null || Btn[3].activeSelf) FoundNo++;
                        if (Btn[3] != null)
                        {
                            Btn[3].gameObject.SetActive(false);
                        }
                        bBuilding[0] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(0);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                     break;
                
                // Example: if A座 completes first, Btn[0] is active, so FoundNo goes from 0 to 1
                // and the slot hides. A later C座 completion finds the slot inactive and only sets
                // bBuilding[29] and marker 29.
                case "A座":
                     AimSpriteR.sprite = AimSprites[1];
                     if (iSelectCount > ShootWait)
                     {
                        if (Btn[0] == null || Btn[0].activeSelf) FoundNo++;
                        if (Btn[0] != null)
                        {
                            Btn[0].gameObject.SetActive(false);
                        }
                        bBuilding[27] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(27);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "B座":
                    AimSpriteR.sprite = AimSprites[1];
                    if (iSelectCount > ShootWait)
                    {
                        if (Btn[1] == null || Btn[1].activeSelf) FoundNo++;
                        if (Btn[1] != null)
                        {
                            Btn[1].gameObject.SetActive(false);
                        }
                         bBuilding[28] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(28);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "教二樓":
                     AimSpriteR.sprite = AimSprites[1];
                    if (iSelectCount > ShootWait)
                     {
                        if (Btn[2] == null || Btn[2].activeSelf) FoundNo++;
                        if (Btn[2] != null)
                        {
                            Btn[2].gameObject.SetActive(false);
                        }
                         bBuilding[1] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(1);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "C座":
                    AimSpriteR.sprite = AimSprites[1];
                    if (iSelectCount > ShootWait)
                     {
                        if (Btn[0] == null || Btn[0].activeSelf) FoundNo++;
                        if (Btn[0] != null)
                        {
                            Btn[0].gameObject.SetActive(false);
                        }
                        bBuilding[29] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(29);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;
                
                case "E座":
                     AimSpriteR.sprite = AimSprites[1];
                     if (iSelectCount > ShootWait)
                     {
                        if (Btn[1] == null || Btn[1].activeSelf) FoundNo++;
                        if (Btn[1] != null)
                        {
                            Btn[1].gameObject.SetActive(false);
                        }
                        bBuilding[31] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(31);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                // Writes the highest building index, 32. No case in this switch writes index 30.
                case "F座":
                    AimSpriteR.sprite = AimSprites[1];
                    if (iSelectCount > ShootWait)
                     {
                        if (Btn[2] == null || Btn[2].activeSelf) FoundNo++;
                        if (Btn[2] != null)
                        {
                            Btn[2].gameObject.SetActive(false);
                        }
                        bBuilding[32] = true;
                        Debug.Log("SetMaker:32");
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(32);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "禮堂":
                    AimSpriteR.sprite = AimSprites[1];
                    if (iSelectCount > ShootWait)
                     {  
                        if (Btn[3] == null || Btn[3].activeSelf) FoundNo++;
                        if (Btn[3] != null)
                        {
                            Btn[3].gameObject.SetActive(false);
                        }
                        bBuilding[9] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(9);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                // Slot 4 is shared only with 學生公寓11號樓.
                case "圖書館":
                     AimSpriteR.sprite = AimSprites[1];
                    if (iSelectCount > ShootWait)
                     {
                        if (Btn[4] == null || Btn[4].activeSelf) FoundNo++;
                        if (Btn[4] != null)
                        {
                            Btn[4].gameObject.SetActive(false);
                        }
                        bBuilding[7] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(7);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "教三樓":
                     AimSpriteR.sprite = AimSprites[1];
                     if (iSelectCount > ShootWait)
                     {
                        if (Btn[0] == null || Btn[0].activeSelf) FoundNo++;
                        if (Btn[0] != null)
                        {
                            Btn[0].gameObject.SetActive(false);
                        }
                        bBuilding[2] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(2);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "教四樓":
                     AimSpriteR.sprite = AimSprites[1];
                     if (iSelectCount > ShootWait)
                     {
                        if (Btn[1] == null || Btn[1].activeSelf) FoundNo++;
                        if (Btn[1] != null)
                        {
                            Btn[1].gameObject.SetActive(false);
                        }
                        bBuilding[3] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(3);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "學生公寓3號樓":
                     AimSpriteR.sprite = AimSprites[1];
                     if (iSelectCount > ShootWait)
                     {
                        if (Btn[2] == null || Btn[2].activeSelf) FoundNo++;
                        if (Btn[2] != null)
                        {
                            Btn[2].gameObject.SetActive(false);
                        }
                        bBuilding[20] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(20);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "研究生公寓":
                     AimSpriteR.sprite = AimSprites[1];
                     if (iSelectCount > ShootWait)
                     {
                        if (Btn[0] == null || Btn[0].activeSelf) FoundNo++;
                        if (Btn[0] != null)
                        {
                            Btn[0].gameObject.SetActive(false);
                        }
                        bBuilding[15] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(15);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "學生公寓4號樓":
                     AimSpriteR.sprite = AimSprites[1];
                     if (iSelectCount > ShootWait)
                     {
                        if (Btn[1] == null || Btn[1].activeSelf) FoundNo++;
                        if (Btn[1] != null)
                        {
                            Btn[1].gameObject.SetActive(false);
                        }
                        bBuilding[21] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(21);
                      iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "電氣與電子工程學院":
                     AimSpriteR.sprite = AimSprites[1];
                     if (iSelectCount > ShootWait)
                     {
                        if (Btn[0] == null || Btn[0].activeSelf) FoundNo++;
                        if (Btn[0] != null)
                        {
                            Btn[0].gameObject.SetActive(false);
                        }
                        bBuilding[10] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(10);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "第三學生食堂":
                     AimSpriteR.sprite = AimSprites[1];
                     if (iSelectCount > ShootWait)
                     {
                        if (Btn[1] == null || Btn[1].activeSelf) FoundNo++;
                        if (Btn[1] != null)
                        {
                            Btn[1].gameObject.SetActive(false);
                        }
                        bBuilding[17] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(17);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "網球場":
                     AimSpriteR.sprite = AimSprites[1];
                     if (iSelectCount > ShootWait)
                     {
                        if (Btn[0] == null || Btn[0].activeSelf) FoundNo++;
                        if (Btn[0] != null)
                        {
                            Btn[0].gameObject.SetActive(false);
                        }
                        bBuilding[14] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(14);
                      iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "籃球場":
                     AimSpriteR.sprite = AimSprites[1];
                    if (iSelectCount > ShootWait)
                     {
                        if (Btn[1] == null || Btn[1].activeSelf) FoundNo++;
                        if (Btn[1] != null)
                        {
                            Btn[1].gameObject.SetActive(false);
                        }
                         bBuilding[13] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(13);
                      iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;
                   

                case "學生公寓9號樓":
                     AimSpriteR.sprite = AimSprites[1];
                     if (iSelectCount > ShootWait)
                     {
                        if (Btn[2] == null || Btn[2].activeSelf) FoundNo++;
                        if (Btn[2] != null)
                        {
                            Btn[2].gameObject.SetActive(false);
                        }
                        bBuilding[22] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(22);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "學生公寓10號樓":
                    AimSpriteR.sprite = AimSprites[1];
                    if (iSelectCount > ShootWait)
                     {
                        if (Btn[3] == null || Btn[3].activeSelf) FoundNo++;
                        if (Btn[3] != null)
                        {
                            Btn[3].gameObject.SetActive(false);
                        }
                        bBuilding[23] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(23);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "學生公寓11號樓":
                     AimSpriteR.sprite = AimSprites[1];
                     if (iSelectCount > ShootWait)
                     {
                        if (Btn[4] == null || Btn[4].activeSelf) FoundNo++;
                        if (Btn[4] != null)
                        {
                            Btn[4].gameObject.SetActive(false);
                        }
                        bBuilding[24] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(24);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                // The only tag on slot 5, so Btn needs six entries in any scene where the ray can
                // reach it.
                case "學生公寓12號樓":
                    AimSpriteR.sprite = AimSprites[1];
                    if (iSelectCount > ShootWait)
                     {
                        if (Btn[5] == null || Btn[5].activeSelf) FoundNo++;
                        if (Btn[5] != null)
                        {
                            Btn[5].gameObject.SetActive(false);
                        }
                        bBuilding[25] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(25);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "足球場":
                    AimSpriteR.sprite = AimSprites[1];
                    if (iSelectCount > ShootWait)
                     {
                        if (Btn[0] == null || Btn[0].activeSelf) FoundNo++;
                        if (Btn[0] != null)
                        {
                            Btn[0].gameObject.SetActive(false);
                        }
                        bBuilding[12] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(12);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "教五樓":
                    AimSpriteR.sprite = AimSprites[1];
                    if (iSelectCount > ShootWait)
                     {
                        if (Btn[1] == null || Btn[1].activeSelf) FoundNo++;
                        if (Btn[1] != null)
                        {
                            Btn[1].gameObject.SetActive(false);
                        }
                        bBuilding[4] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(4);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "學教工宿舍":
                     AimSpriteR.sprite = AimSprites[1];
                     if (iSelectCount > ShootWait)
                     {
                        if (Btn[0] == null || Btn[0].activeSelf) FoundNo++;
                        if (Btn[0] != null)
                        {
                            Btn[0].gameObject.SetActive(false);
                        }
                        bBuilding[11] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(11);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "學生公寓14號樓":
                     AimSpriteR.sprite = AimSprites[1];
                     if (iSelectCount > ShootWait)
                     {
                        if (Btn[1] == null || Btn[1].activeSelf) FoundNo++;
                        if (Btn[1] != null)
                        {
                            Btn[1].gameObject.SetActive(false);
                        }
                        bBuilding[26] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(26);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "第一學生食堂":
                     AimSpriteR.sprite = AimSprites[1];
                     if (iSelectCount > ShootWait)
                     {
                        if (Btn[0] == null || Btn[0].activeSelf) FoundNo++;
                        if (Btn[0] != null)
                        {
                            Btn[0].gameObject.SetActive(false);
                        }
                        bBuilding[16] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(16);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                // Tags match exactly, so 學生公寓 is its own case, separate from 學生公寓2號樓 and the other
                // numbered apartment tags, and it writes its own index 18.
                case "學生公寓":
                     AimSpriteR.sprite = AimSprites[1];
                     if (iSelectCount > ShootWait)
                     {
                        if (Btn[1] == null || Btn[1].activeSelf) FoundNo++;
                        if (Btn[1] != null)
                        {
                            Btn[1].gameObject.SetActive(false);
                        }
                        bBuilding[18] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(18);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;

                case "學生公寓2號樓":
                    AimSpriteR.sprite = AimSprites[1];
                    if (iSelectCount > ShootWait)
                     {
                        if (Btn[2] == null || Btn[2].activeSelf) FoundNo++;
                        if (Btn[2] != null)
                        {
                            Btn[2].gameObject.SetActive(false);
                        }
                        bBuilding[19] = true;
                        Board.gameObject.GetComponent<UpdateBoard>().SetMarker(19);
                        iSelectCount = 0;
                     } else {
                        iSelectCount++;
                    }
                    break;
                    
                // The flags live on this component and are gone once scene 1 replaces the current
                // one, so BackupMarkers must run before LoadScene. FoundNo and the Btn states are
                // not saved.
                case "DOOR1":
                     AimSpriteR.sprite = AimSprites[1];
                    if (iSelectCount > ShootWait)
                     {
                        BackupMarkers();
                        // The load takes effect after this frame, so the Door check below still
                        // runs once.
                        SceneManager.LoadScene(1);
                     } else {
                        iSelectCount++;
                    }
                    break;

                // iSelectCount is not reset after a completed aim here, so Quit is called again on
                // every later frame the aim stays. In the Editor the call has no effect.
                case "主選單":
                     AimSpriteR.sprite = AimSprites[1];
                     if (iSelectCount > ShootWait)
                     {
                        Application.Quit();
                     } else {
                        iSelectCount++;
                    }
                    break;

                // Objects tagged Untagged also land here. Because only the nearest hit counts, an
                // unlisted object in front of a target keeps resetting the count.
                default:
                    iSelectCount = 0;
                    break;
            }
        } else
        {
            // There is no hit distance on a miss, so the debug ray is drawn at a fixed 1000 units.
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 1000, Color.white);
            // Only a miss restores the idle sprite; the aim count starts over.
            AimSpriteR.sprite = AimSprites[0];
            iSelectCount = 0;
        }
        // Checked every frame, hit or miss. FoundNo never decreases, so once Door is on this check
        // keeps it on. For example, a Btn of three non-null slots needs three different slots
        // hidden.
        if (FoundNo>=TotalSearch)
        {
            Door.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Sets every flag to false; RefreshMarkers then overwrites each one from PlayerPrefs.
    /// </summary>
    private void DisableBuildings()
    {
        for (int i = 0; i < bBuilding.Length; i++)
        {
            bBuilding[i] = false;
        }
    }

    /// <summary>
    /// Writes one key per flag as 1 or 0, so a false flag overwrites an earlier saved 1. For
    /// example, bBuilding[6] true and bBuilding[7] false store B6 = 1 and B7 = 0. Keys at or beyond
    /// bBuilding.Length are left as they were.
    /// </summary>
    private void BackupMarkers()
    {
        for (int i = 0; i < bBuilding.Length; i ++)
        {
            if (bBuilding[i])
            {
                PlayerPrefs.SetInt("B" + i, 1);
            } else {
                PlayerPrefs.SetInt("B" + i, 0);
            }
        }
    }

    /// <summary>
    /// Reads the keys BackupMarkers writes. PlayerPrefs.GetInt returns 0 for a key never written,
    /// so with no saved data every flag starts false. SetMarker is called only for true flags;
    /// markers for false flags are not touched here.
    /// </summary>
    private void RefreshMarkers()
    {
        for (int i = 0; i < bBuilding.Length; i++)
        {
            if (PlayerPrefs.GetInt("B" + i) == 1)
            {
                bBuilding[i] = true;
                Board.gameObject.GetComponent<UpdateBoard>().SetMarker(i);
            } else {
                bBuilding[i] = false;
            }
        }
    }
    
}
