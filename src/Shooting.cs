/*
 * Spawns an arrow one unit from the player in the aimed direction, rotates it to match, and writes
 * the matching direction code into its Arrow_Behabiour. The aim is the raw input vector. When that
 * is zero, it falls back to the player's last facing, which covers only the four axis directions.
 */
using UnityEngine;

public class Shooting : MonoBehaviour
{
    public GameObject arrowPrefab;

    /// <summary>
    /// FirePoint is the input direction, not a position; adding it to PlayerPosition gives the
    /// spawn point.
    /// </summary>
    public void Shoot(Vector2 FirePoint, Vector2 PlayerPosition, Vector2 LastDirection)
    {
        if(FirePoint.x == 1 && FirePoint.y == 0)
        {
            // Rotation 0 pairs with code 2 (up), so -90 degrees about Z gives a right-facing
            // arrow.
            GameObject arrow = Instantiate(arrowPrefab, FirePoint + PlayerPosition, Quaternion.Euler(0f,0f,-90f));
            Arrow_Behabiour arrowBehavior = arrow.GetComponent<Arrow_Behabiour>(); 

            // The code is set right after Instantiate and before the arrow's first Update, so the
            // arrow moves from its first frame.
            arrowBehavior.direction = 1;
        }
        else if (FirePoint.x == -1 && FirePoint.y == 0)
        {
            GameObject arrow = Instantiate(arrowPrefab, FirePoint + PlayerPosition, Quaternion.Euler(0f, 0f, 90f));
            Arrow_Behabiour arrowBehavior = arrow.GetComponent<Arrow_Behabiour>();

            arrowBehavior.direction = -1;
        }
        else if (FirePoint.y == 1 && FirePoint.x == 0)
        {
            GameObject arrow = Instantiate(arrowPrefab, FirePoint + PlayerPosition, Quaternion.Euler(0f, 0f, 0f));
            Arrow_Behabiour arrowBehavior = arrow.GetComponent<Arrow_Behabiour>();

            arrowBehavior.direction = 2;
        }
        else if (FirePoint.y == -1 && FirePoint.x == 0)
        {
            GameObject arrow = Instantiate(arrowPrefab, FirePoint + PlayerPosition, Quaternion.Euler(0f, 0f, 180f));
            Arrow_Behabiour arrowBehavior = arrow.GetComponent<Arrow_Behabiour>();

            arrowBehavior.direction = -2;
        }
        else if (FirePoint.x == 1 && FirePoint.y == 1)
        {
            // For example, a player at (3,2) aiming (1,1) spawns an arrow at (4,3), rotated -45
            // degrees, with code 3, so it gets velocity (5,5) at default speed.
            GameObject arrow = Instantiate(arrowPrefab, FirePoint + PlayerPosition, Quaternion.Euler(0f, 0f, -45f));
            Arrow_Behabiour arrowBehavior = arrow.GetComponent<Arrow_Behabiour>();

            arrowBehavior.direction = 3;
        }
        else if (FirePoint.x == -1 && FirePoint.y == 1)
        {
            GameObject arrow = Instantiate(arrowPrefab, FirePoint + PlayerPosition, Quaternion.Euler(0f, 0f, 45f));
            Arrow_Behabiour arrowBehavior = arrow.GetComponent<Arrow_Behabiour>();

            arrowBehavior.direction = -3;
        }
        else if (FirePoint.x == -1 && FirePoint.y == -1)
        {
            // Diagonal spawns are offset by the full vector, about 1.41 units from the player
            // rather than 1.
            GameObject arrow = Instantiate(arrowPrefab, FirePoint + PlayerPosition, Quaternion.Euler(0f, 0f, 135f));
            Arrow_Behabiour arrowBehavior = arrow.GetComponent<Arrow_Behabiour>();

            arrowBehavior.direction = -4;
        }
        else if (FirePoint.x == 1 && FirePoint.y == -1)
        {
            GameObject arrow = Instantiate(arrowPrefab, FirePoint + PlayerPosition, Quaternion.Euler(0f, 0f, -135f));
            Arrow_Behabiour arrowBehavior = arrow.GetComponent<Arrow_Behabiour>();

            arrowBehavior.direction = 4;
        }
        else if(FirePoint.x == 0 && FirePoint.y == 0)
        {
            if(LastDirection.x == 1)
            {
                // Each fallback uses the same rotation and code as the matching aimed case,
                // spawned one unit along the remembered facing.
                GameObject arrow = Instantiate(arrowPrefab, LastDirection + PlayerPosition, Quaternion.Euler(0f, 0f, -90f));
                Arrow_Behabiour arrowBehavior = arrow.GetComponent<Arrow_Behabiour>();

                arrowBehavior.direction = 1;
            }
            else if(LastDirection.x == -1)
            {
                GameObject arrow = Instantiate(arrowPrefab, LastDirection + PlayerPosition, Quaternion.Euler(0f, 0f, 90f));
                Arrow_Behabiour arrowBehavior = arrow.GetComponent<Arrow_Behabiour>();

                arrowBehavior.direction = -1;
            }
            else if(LastDirection.y == 1)
            {
                GameObject arrow = Instantiate(arrowPrefab, LastDirection + PlayerPosition, Quaternion.Euler(0f, 0f, 0f));
                Arrow_Behabiour arrowBehavior = arrow.GetComponent<Arrow_Behabiour>();

                arrowBehavior.direction = 2;
            }
            else if(LastDirection.y == -1)
            {
                GameObject arrow = Instantiate(arrowPrefab, LastDirection + PlayerPosition, Quaternion.Euler(0f, 0f, 180f));
                Arrow_Behabiour arrowBehavior = arrow.GetComponent<Arrow_Behabiour>();

                arrowBehavior.direction = -2;
            }
        }
    }

}
