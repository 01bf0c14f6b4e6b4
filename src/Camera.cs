using UnityEngine;

/// <summary>
/// Moves in Update, so it can lag a frame behind a Rigidbody target.
/// </summary>
public class Camera : MonoBehaviour
{
    public GameObject target;
    public Vector3 offset;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = target.transform.position + offset;
    }
}
