/*
 * Reads raw input each frame to set the player's velocity and the Animator's Movement_Direction
 * (-1 idle, 0 down, 1 up, 2 sideways, with flipX marking left). On a left click it fires through
 * Shooting. It remembers the last facing in LastDirection so a shot while standing still still has
 * a direction.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]

public class Player_Movement : MonoBehaviour
{

    public Rigidbody2D rb;
    public Animator animator;
    public SpriteRenderer sr;

    public float velocidad = 5.0f;

    Vector2 lookDirection;
    public float angulo;

    Shooting sh;

    Vector2 LastDirection;

    // Start is called before the first frame update
    void Start()
    {
        // These lookups overwrite any references set in the Inspector.
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();

        animator.SetInteger("Movement_Direction", -1);

        sr = GetComponent<SpriteRenderer>();
        sh = GetComponent<Shooting>();
    }

    float movimientoHorizontal;
    float movimientoVertical;

    // Update is called once per frame
    void Update()
    {
        movimientoHorizontal = Input.GetAxisRaw("Horizontal");
        movimientoVertical = Input.GetAxisRaw("Vertical");

            // With keyboard input GetAxisRaw gives -1, 0 or 1 per axis, and Shooting only matches
            // those exact values.
            lookDirection = new Vector2(movimientoHorizontal, movimientoVertical);

            // Diagonal input is faster: at velocidad 5 the speed is about 7.07.
            rb.velocity = new Vector2(movimientoHorizontal * velocidad, movimientoVertical * velocidad);

            //IDLE

        if (movimientoHorizontal == 0 && movimientoVertical == 0)
            {

                // This reads the value left by the previous frame before it is set to idle, so
                // only the first idle frame updates LastDirection. Later idle frames see -1, match
                // no case and keep it.
                switch (animator.GetInteger("Movement_Direction"))
                {

                    case 0: LastDirection = new Vector2(0,-1); break;
                    case 1: LastDirection = new Vector2(0,1); break;
                    case 2: 
                        if (sr.flipX)
                        {
                            LastDirection = new Vector2(-1,0);
                        }
                        else
                        {
                            LastDirection = new Vector2(1,0);
                        }
                break;

                }     

            animator.SetInteger("Movement_Direction", -1);
                
            }
            else
            {

                //Movimiento en X
                if (movimientoHorizontal != 0)
                {

                    if (movimientoHorizontal < 0)
                    {
                        sr.flipX = true;
                    }
                    else
                    {
                        sr.flipX = false;
                    }

                animator.SetInteger("Movement_Direction", 2);
                }

                //Movimiento en Y
                if (movimientoVertical != 0)
                {

                    // This runs after the horizontal branch, so with diagonal input the vertical
                    // value wins; stopping after moving up-right gives LastDirection (0,1).
                    if (movimientoVertical > 0)
                    {

                        animator.SetInteger("Movement_Direction", 1);
                    }
                    else
                    {
                        animator.SetInteger("Movement_Direction", 0);
                    }
                }
            }

        if (Input.GetMouseButtonDown(0))
        {
            animator.SetTrigger("Shooting");
            // Before any movement LastDirection is (0,0), so a click while idle spawns no arrow.
            sh.Shoot(lookDirection,transform.position, LastDirection);
        }
    }
    
}
