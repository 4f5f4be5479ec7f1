/*
 * Counts objects tagged ObjectTag that collide with this object, destroying each one and spawning
 * Explosion at its place if set. Each frame it writes "current/total" to the interface when
 * ShowInfo is set, and sets Win once the count reaches the total.
 */
using UnityEngine;

public class Collectioner : MonoBehaviour
{
    public GameObject Explosion;

    public string ObjectTag;

    public bool ShowInfo;

    public int TotalCount;
    public int CurrentCount;

	// Use this for initialization
	void Start ()
    {
        // The total is fixed at Start, so zero tagged objects trigger Win on the first Update.
        TotalCount = GameObject.FindGameObjectsWithTag(ObjectTag).Length;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (ShowInfo)
        {
            UserInterface.Instance.LeftUpText = CurrentCount + "/" + TotalCount;
        }

        if ((CurrentCount >= TotalCount) && (UserInterface.Instance.Mode != InterfaceMode.Win))
        {
            UserInterface.Instance.Mode = InterfaceMode.Win;
        }
	}

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == ObjectTag)
        {
            if (Explosion != null)
            {
                Instantiate(Explosion, other.transform.position, other.transform.rotation);
            }

            CurrentCount++;

            Destroy(other.gameObject);
        }
    }
}
