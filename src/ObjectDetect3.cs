/*
 * Shows a building sprite on the BuildingName image while this trigger overlaps a tagged building.
 * Leaving any collider restores the BeijingCampus sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectDetect3 : MonoBehaviour
{

    public GameObject BuildingName;
    /// <summary>
    /// Each sprite pairs with one collider tag handled in OnTriggerEnter. BeijingCampus is the
    /// fallback shown on exit.
    /// </summary>
    public Sprite BeijingCampus, Build_Admin, Build_A, Build_B, Build_C, Build_E, Build_T01, Build_T02;
    Image myImageComponent;

    // Use this for initialization
    void Start()
    {
        myImageComponent = BuildingName.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // Matching uses the entering collider's tag. For example, "BuildingC" shows Build_C, while
        // "Hospital" falls to default here and changes nothing.
        switch (other.tag)
        {
            case "BuildingA":
                myImageComponent.sprite = Build_A;
                break;
            case "BuildingB":
                myImageComponent.sprite = Build_B;
                break;
            case "BuildingC":
                myImageComponent.sprite = Build_C;
                break;
            case "BuildingE":
                myImageComponent.sprite = Build_E;
                break;
            case "T01":
                myImageComponent.sprite = Build_T01;
                break;
            case "T02":
                myImageComponent.sprite = Build_T02;
                break;
            case "Admin":
                myImageComponent.sprite = Build_Admin;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// This runs for any exiting collider, so overlapping buildings reset to the campus sprite as
    /// soon as one of them is left.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        myImageComponent.sprite = BeijingCampus;
    }
}
