/*
 * Shows Scores as GUIText, with a plus sign for positive values, and passes the value to the first
 * child's script.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class ScoresTextScript : MonoBehaviour
{
	public float Speed;
	public float Lifetime;	
	public int Scores;
	
	private float currentLifetime;
	
	void Start()
	{
		if (transform.childCount > 0)
		{
			ScoresTextScript textScript=transform.GetChild(0).GetComponent<ScoresTextScript>();
			textScript.Scores=this.Scores;
		}
		
		currentLifetime=0.0f;
		string text=string.Empty;
		if (Scores>0)
		{
			text+='+';
		}
		text+=Scores;
		GetComponent<GUIText>().text=text;
	}
	
	void Update()
	{
		// Only an object with children rises at Speed per second and destroys itself after
		// Lifetime seconds; a childless copy stays where it is.
		if (transform.childCount > 0)
		{
			if (currentLifetime>Lifetime)
			{
				Destroy(this);
				Destroy(gameObject);
			}
			else
			{
				currentLifetime+=Time.deltaTime;
				transform.position+=new Vector3(0,Speed*Time.deltaTime,0);
			}	
		}
	}
}
