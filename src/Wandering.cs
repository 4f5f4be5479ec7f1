/*
 * Walks a CharacterController toward a random point inside xMin..xMax and zMin..zMax, turning
 * toward it, and picks a new point once within 0.5 units. Gravity and walking are skipped while
 * the controller is disabled.
 */
using UnityEngine;

public class Wandering : MonoBehaviour
{
    public float speedMove = 1.5f;
    public float speedRotate = 1.0f;
    public float gravity = -10.0f;

    public float xMin = -30.0f;
    public float xMax = 30.0f;

    public float zMin = -30.0f;
    public float zMax = 40.0f;

    public CharacterController ctrl;
    
    public Vector3 destinationVector;
    public float distance;
    
    // Use this for initialization
    void Start()
    {
        // Random.value lies in 0..1, so with the defaults x falls in -30..30 and z in -30..40, in
        // world coordinates.
        destinationVector = new Vector3(Random.value * (xMax - xMin) + xMin, transform.position.y, Random.value * (zMax - zMin) + zMin);

        if(ctrl == null)
        {
            ctrl = GetComponent<CharacterController>();
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        if(!ctrl.isGrounded && ctrl.enabled)
        {
            ctrl.Move(gravity * Time.deltaTime * Vector3.up);
        }

        Vector3 directionVec = destinationVector - transform.position;
        // y is zeroed before measuring, so only ground distance decides arrival.
        directionVec.y = 0;

        distance = directionVec.magnitude;

        // With the controller disabled, the else branch picks a new destination every frame
        // instead of walking.
        if((distance > 0.5f) && ctrl.enabled)
        {
            ctrl.Move(directionVec.normalized * speedMove * Time.deltaTime);

            this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.LookRotation(directionVec), this.speedRotate * Time.deltaTime);
        }
        else
        {
            destinationVector.x = Random.value * (xMax - xMin) + xMin;
            destinationVector.y = transform.position.y;
            destinationVector.z = Random.value * (zMax - zMin) + zMin;
        }
    }
}
