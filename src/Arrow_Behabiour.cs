/*
 * Flies a spawned arrow in one of eight directions and removes it after five seconds or on
 * touching an enemy. Shooting picks the direction by storing a code in direction.
 */
using UnityEngine;

public class Arrow_Behabiour : MonoBehaviour
{
    public Rigidbody2D rb;
    public BoxCollider2D bc;

    public float velocity = 5.0f;

    public float direction;

    // Start is called before the first frame update
    void Start()
    {
        // The removal is timed, so an arrow that hits nothing still goes away.
        Destroy(gameObject, 5.0f);
    }

    // Update is called once per frame
    void Update()
    {

        // Codes are 1 right, -1 left, 2 up, -2 down, 3 up-right, -3 up-left, 4 down-right and -4
        // down-left; any other value leaves the velocity as it is. Diagonals put velocity on both
        // axes, so at 5 the speed is about 7.07.
        if (direction == 2)
        {
            rb.velocity = new Vector2(0, velocity);
        }
        else if (direction == 3)
        {
            Debug.Log("Hola");
            rb.velocity = new Vector2(velocity, velocity);
        }
        else if (direction == 1)
        {
            rb.velocity = new Vector2(velocity, 0);
        }
        else if (direction == 4)
        {
            rb.velocity = new Vector2(velocity, -velocity);
        }
        else if (direction == -2)
        {
            rb.velocity = new Vector2(0, -velocity);
        }
        else if (direction == -4)
        {
            rb.velocity = new Vector2(-velocity, -velocity);
        }
        else if (direction == -1)
        {
            rb.velocity = new Vector2(-velocity, 0);
        }
        else if (direction == -3)
        {
            rb.velocity = new Vector2(-velocity, velocity);
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<Collider2D>().CompareTag("Enemy"))
        {
            Destroy(gameObject);
        }
    }
}
