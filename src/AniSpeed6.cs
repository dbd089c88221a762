/*
 * Maps Fire1 and up-key presses to Animator speed that decays every frame, and switches to the
 * scene at build index 13 when the layer-0 state completes a pass.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AniSpeed6 : MonoBehaviour
{
    Animator anim;
    private float aspeed;
    private Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        animator = this.GetComponent<Animator>();
        anim = this.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if( Input.GetButtonDown("Fire1"))
        {
            aspeed += 1.2f;
        }
        else if( Input.GetKeyDown("up"))
        {
            aspeed += 0.3f;
        }

        if( aspeed > 0.01f)
        {
            // From 0.02, one step leaves -0.003, which is no longer above 0.01. The speed then
            // stays there until the next press.
            aspeed -= 0.023f ;
        }
        anim.speed = aspeed;
        Debug.Log(aspeed.ToString());

        if ( animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
        {
        SceneManager.LoadScene(13);
        }

    }
}
