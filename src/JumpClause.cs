/*
 * Handles this object's attack on target, judged by ground distance. Before the jump it plays the
 * near sound inside nearDistance and the stressful sound between nearDistance and
 * stressfulDistance, each at most once per its length in seconds. Inside maxDistance it sets the
 * animator's "Jump" bool and disables the controller. Then, while the Jump state plays, it lerps
 * onto the target, turns both to face each other and screams once. Inside minDistance it sets the
 * interface to Loose when endGame is set.
 */
using UnityEngine;

public class JumpClause : MonoBehaviour
{
    private bool end = false;

    public float maxDistance = 4.2f;
    public float minDistance = 1.0f;

    public float speed = 5;
    public float timeScale = 1;

    /// <summary>
    /// Each of these holds the earliest time of its next sound. They start at 0, so the first
    /// qualifying frame plays at once.
    /// </summary>
    private float stressfulTime, nearTime;

    public float screamTime;

	public bool endGame = true;

    public CharacterController ctrl;

    public Animator animator;

    public Transform target;

    public float distance;

    public float stressfulDistance = 20;
    public float stressfulLength = 14;
    public string stressfulSoundName = "stressful";

    public float nearDistance = 12;
    public float nearLength = 6;
    public string nearSoundName = "near";

    public string screamSoundName = "scream";

    // Use this for initialization
    void Start()
    {
        if (ctrl == null)
        {
            ctrl = GetComponent<CharacterController>();
        }

        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }

        // Time.timeScale is global, so this speeds up or slows down every component in the scene.
        Time.timeScale = timeScale;
    }

    // Update is called once per frame
    void Update()
    {
        var destination = target.position;
        // Heights are zeroed so only ground distance counts: a target 3 units straight above has
        // distance 0.
        destination.y = 0;

        Vector3 monsterPos = transform.position;
        monsterPos.y = 0;

        distance = Vector3.Distance(destination, monsterPos);

        if (!end)
        {
            if (distance < maxDistance)
            {
                animator.SetBool("Jump", true);

                // end is never cleared here, so once the jump starts the distance sounds stop for
                // good.
                end = true;

                if(ctrl != null)
                {
                    ctrl.enabled = false;
                }
            }
            else if ((distance < nearDistance) && (Time.time > nearTime))
            {
                nearTime = Time.time + nearLength;

                SoundPlayer.PlaySound(nearSoundName);
            }
            else if ((distance < stressfulDistance) && (distance >= nearDistance) && (Time.time > stressfulTime))
            {
                stressfulTime = Time.time + stressfulLength;

                SoundPlayer.PlaySound(stressfulSoundName);
            }
        }
        else
        {
            // Movement runs only while the base layer is in the "Jump" state. Outside that state
            // the object stays where it is.
            if (distance > minDistance)
            {
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("Jump"))
                {
                    // The factor speed * deltaTime closes that fraction of the gap each frame, for
                    // example 5 * 0.02 = 10%, so the approach slows as it nears.
                    transform.position = Vector3.Lerp(transform.position, target.position, speed * Time.deltaTime);

                    transform.LookAt(target);
                    target.LookAt(transform);

                    if (Time.time > screamTime)
                    {
                        // Pushing screamTime 999 seconds ahead makes the scream play once during
                        // the jump.
                        screamTime = Time.time + 999;

                        SoundPlayer.PlaySound(screamSoundName);
                    }
                }
            }
            else
            {
                if (endGame)
                {
                    UserInterface.Instance.Mode = InterfaceMode.Loose;
                }
            }
        }
    }
}
