// Small working replacement for the A* pathfinding asset: AIPath steers its object straight at its
// destination, with no graph and no obstacles.
using System;
using UnityEngine;

namespace Pathfinding
{
    public class AIPath : MonoBehaviour
    {
        public float maxSpeed = 3f;
        public Vector3 destination;
        public Vector3 desiredVelocity;

        void Update()
        {
            float dx = destination.x - transform.position.x, dy = destination.y - transform.position.y;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy);
            if (distance == 0)
            {
                desiredVelocity = new Vector3(0, 0, 0);
                return;
            }
            desiredVelocity = new Vector3(dx / distance * maxSpeed, dy / distance * maxSpeed, 0);
            // The last step stops on the destination.
            float step = Math.Min(1, maxSpeed * Time.deltaTime / distance);
            transform.position.x += dx * step;
            transform.position.y += dy * step;
        }
    }

    public class AIDestinationSetter : MonoBehaviour
    {
        public Transform target;

        void Update()
        {
            if (target != null)
            {
                GetComponent<AIPath>().destination = target.position;
            }
        }
    }
}
