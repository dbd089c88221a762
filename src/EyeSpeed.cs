using UnityEngine;

public class EyeSpeed : MonoBehaviour
{
    Animator anim;
    public float aspeed;
    private Animator animator;
    public float startY;
    public int speedScale = 5;

     // Start is called before the first frame update
    
    void Start()
    {
        startY = transform.position.y;
        animator = this.GetComponent<Animator>();
        anim = this.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Speed follows rise since Start. Rising 10 units with speedScale 5 gives 2, and below the
        // start it goes negative.
        aspeed = (transform.position.y - startY) / speedScale;
        anim.speed = aspeed;

    }
}
