/*
 * Keeps at most one beetle alive at a time. A countdown runs only while destoy is false. When it
 * reaches zero, the spawner creates a beetle, hands it a reference back, and stops counting until
 * that beetle clears destoy.
 */
using UnityEngine;


public class Beetle_Spawner : MonoBehaviour
{

    public GameObject beetle;

    public GameObject spawnedBeetle = null;

    public bool destoy;

    public float delay = 3f;
    public float realDealy;

    void Start()
    {
        spawnedBeetle = null;
        destoy = false;
        realDealy = delay;
    }

    // Update is called once per frame
    void Update()
    {

        if (!destoy)
        {
            realDealy -= Time.deltaTime;
        }

        if(!destoy && realDealy <= 0.0f)
        {
                Debug.Log("Hola");
                spawnedBeetle = Instantiate(beetle, transform.position, Quaternion.identity);
                // GetComponentInChildren also searches the prefab's children, so the behaviour
                // need not sit on the root.
                spawnedBeetle.GetComponentInChildren<Beetle_Behaviour>().bs = this;
            
                destoy = true;
                realDealy = delay;

        }
        if(realDealy < -20.0f)
        {
            realDealy = -18.0f;
        }

    }
}
