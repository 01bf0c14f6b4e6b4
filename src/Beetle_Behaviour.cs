/*
 * Drives an enemy around a loop at a fixed speed along its current axis. Trigger zones tagged Col1
 * to Col4 turn it right, down, left and up, setting its rotation and freezing the axis it no
 * longer moves on. Arrow hits count down its lives, and at zero it removes itself and tells its
 * spawner to start the next countdown.
 */
using UnityEngine;

public class Beetle_Behaviour : MonoBehaviour
{

    public Rigidbody2D rb;
    public CapsuleCollider2D cc;
    public GameObject beetle;

    [SerializeField]
    int dirx;
    [SerializeField]
    int diry = 1;

    [SerializeField]
    int vidas = 4;

    public Beetle_Spawner bs;

    public float velocity = 5;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        rb.velocity = new Vector2(dirx * velocity, diry * velocity);

        // Zero or below, since two arrows before one Update can step past 0.
        if(vidas <= 0)
        {
            // The spawner sets bs just after Instantiate, before this object's first Update, so it
            // is available here. Clearing the flag restarts the spawner's timer.
            bs.destoy = false;
            Destroy(gameObject);
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<Collider2D>().CompareTag("Col1"))
        {
            diry = 0;
            dirx = 1;

            rb.rotation = -90;

            // Assigning constraints replaces the previous value, so only the Y axis stays frozen
            // while moving sideways.
            rb.constraints = RigidbodyConstraints2D.FreezePositionY;
        }
        if (collision.GetComponent<Collider2D>().CompareTag("Col2"))
        {
            diry = -1;
            dirx = 0;

            rb.rotation = 180;
            rb.constraints = RigidbodyConstraints2D.FreezePositionX;
        }
        if (collision.GetComponent<Collider2D>().CompareTag("Col3"))
        {
            diry = 0;
            dirx = -1;

            rb.rotation = 90;
            rb.constraints = RigidbodyConstraints2D.FreezePositionY;


        }
        if (collision.GetComponent<Collider2D>().CompareTag("Col4"))
        {
            diry = 1;
            dirx = 0;

            rb.rotation = 0;
            rb.constraints = RigidbodyConstraints2D.FreezePositionX;


        }
        if (collision.GetComponent<Collider2D>().CompareTag("Arrow"))
        {
            vidas -= 1;
        }
    }
}
