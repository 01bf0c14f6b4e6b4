/*
 * Every delay seconds, spawns an eagle at a randomly chosen spawner point and sets its pathfinding
 * target to the player's transform, so it chases the player.
 */
using Pathfinding;
using UnityEngine;

public class Eagle_Setter : MonoBehaviour
{
    public GameObject[] spawners;

    public float delay = 3f;
    public float realDelay;

    public GameObject eagle;
    public GameObject player;

    // Start is called before the first frame update
    void Start()
    {
         realDelay = delay;

    }

    // Update is called once per frame
    void Update()
    {
        realDelay -= Time.deltaTime;

        if (realDelay <= 0.0f)
        {
            // The int overload of Random.Range excludes its upper bound, so any index from 0 to
            // Length minus one can be picked.
            GameObject enemy = Instantiate(eagle, spawners[Random.Range(0, spawners.Length)].transform.position, Quaternion.identity);
            enemy.GetComponent<AIDestinationSetter>().target = player.transform;
            realDelay = delay;         
        }

        if(realDelay <= -20.0f)
        {
            realDelay = -18.0f;
        }

    }
}
