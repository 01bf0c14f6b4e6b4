using UnityEngine;

public class Vida : MonoBehaviour
{
    public int vida;

    public Pause_Menu pm;
    // Start is called before the first frame update
    void Start()
    {
        // HUD assumes this starting value for the full bar.
        vida = 100;
    }

    // Update is called once per frame
    void Update()
    {

        // Zero or below, since two hits in one frame can step past 0.
        if(vida <= 0)
        {
            pm.IsDead = true;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Enemy")
        {
            // Each contact with an enemy costs 10 health, so 10 hits kill the player.
            bajarVida();
        }
    }

    public void bajarVida()
    {
        vida = vida - 10;
    }
}
