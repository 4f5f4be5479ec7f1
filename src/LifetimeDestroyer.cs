using UnityEngine;

/// <summary>
/// Destroys its object once LifeTime seconds have passed.
/// </summary>
public class LifetimeDestroyer : MonoBehaviour
{
    public float LifeTime;
    private float timer = 0;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Destruction happens on the frame after the timer passes LifeTime, not on the exact
        // frame.
        if (timer > LifeTime)
        {
            Destroy(gameObject);
        }
        else
        {
            timer += Time.deltaTime;
        }
	}
}
