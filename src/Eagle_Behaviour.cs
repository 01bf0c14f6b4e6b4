/*
 * Keeps a pathfinding enemy's sprite facing its movement and removes it after two arrow hits. The
 * trigger handler counts hits in vidas, and Update checks it each frame.
 */
using Pathfinding;
using UnityEngine;

public class Eagle_Behaviour : MonoBehaviour
{
    public AIPath ai;
    public SpriteRenderer sp;

    public CircleCollider2D cc;

    [SerializeField]
    int vidas = 2;

    // Update is called once per frame
    void Update()
    {

        if (ai.desiredVelocity.x > 0.0f)
        {
            // The sprite is flipped when the planned velocity points right; zero or leftward keeps
            // the default.
            sp.flipX = true;
        }
        else
        {
            sp.flipX = false;
        }

        if(vidas <= 0)
        {
            Destroy(gameObject);
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<Collider2D>().CompareTag("Arrow"))
        {
            Debug.Log("Hola");
            vidas -= 1;

            
        }
    }
}
