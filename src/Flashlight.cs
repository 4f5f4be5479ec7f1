/*
 * Toggles this object's light at random moments and plays "on-off" on each switch.
 */
using UnityEngine;

public class Flashlight : MonoBehaviour
{
	public float frequencyOff = 10;
	public float frequencyOn = 1;
	private float time;
	
	// Use this for initialization
	void Start ()
	{
		time = Random.value * frequencyOff;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Time.time > time)
		{
			TurnLight();
		}
	}

	void TurnLight()
	{
		if(light.enabled)
		{
			// After switching off, the light returns within frequencyOn seconds. After switching
			// on, it stays up to frequencyOff. time advances from its old value, not from
			// Time.time.
			time += Random.value * frequencyOn;
			light.enabled = false;
		}
		else
		{
			time += Random.value * frequencyOff;
			light.enabled = true;
		}

		SoundPlayer.PlaySound("on-off");
	}
}
