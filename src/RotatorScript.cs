/*
 * Spins the object by Speed degrees per second around RotateVector, either through its own pivot
 * or, in BoundsCenterMode, through its renderer's bounds center.
 */
using UnityEngine;

public class RotatorScript : MonoBehaviour
{
    public float Speed = 1;
    public bool BoundsCenterMode = false;
    public Vector3 RotateVector = new Vector3(0, 1, 0);

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        if (BoundsCenterMode)
        {
			// Turning about the bounds center spins the visible mesh in place even when its pivot
			// lies elsewhere.
			transform.RotateAround(renderer.bounds.center, RotateVector, Speed * Time.deltaTime);
        }
        else
        {
            transform.RotateAround(transform.position, RotateVector, Speed * Time.deltaTime);
        }
    }
}
