using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{
    public Image verde;
    float vida;
    float vidastart;
    public GameObject player;
    public Vida script;
    
    // Start is called before the first frame update
    void Start()
    {
        // Must match the starting value of Vida.vida, otherwise the bar will not start full.
        vidastart = 100;
    }

    // Update is called once per frame
    void Update()
    {
        vida = script.vida;

        transform.position = player.transform.position;
        // With 100 as the start, health 70 fills the bar to 0.7.
        verde.fillAmount = vida/vidastart;
    }
}
