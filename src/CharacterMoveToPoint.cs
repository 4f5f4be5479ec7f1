/*
 * Walks a CharacterController toward a destination point. While listenerGo is set, the point is
 * replaced each frame by listenerTarget. The character turns toward the point, drives the
 * animator's "Speed" float and plays step or breath sounds on their own timers. Hitting the
 * "Landscape" layer picks the step sound by the "gravel" tag. Hitting the "Item" layer destroys
 * the item, sets the static collection state by its name and switches the interface to Win once
 * kanistra, kluch and accum are set and svecha is 4.
 */
using UnityEngine;

public class CharacterMoveToPoint : MonoBehaviour
{
    public float speedMove = 2.0f;
    public float speedRotate = 2.0f;
    public float gravity = -10.0f;
    public float stepTimeLength = 0.65f;
	public float stayTimeLength = 2.3f;

	public string soundsStayName = "breath";
    public string soundsForestName = "step";
    public string soundsGravelName = "stepGravel";

    public Vector3 listenerTarget;
    public bool   listenerGo;

    public CharacterController ctrl;

    public Animator animator;

    public Vector3 destinationVector;
    public float distance;

    private float time;
	private float timeStay;

    private string soundsName;

    public bool showGrounded;
    public Vector3 showVelo;
    public float showVeloMagn;

    /// <summary>
    /// These are static, so collection progress is shared by every instance, and nothing in this
    /// class resets it.
    /// </summary>
    public static bool accum = false;
    public static bool kluch = false;
    public static bool kanistra = false;
    public static int svecha = 0;

    // Use this for initialization
    void Start()
    {
        soundsName = soundsForestName;

        // Starting at its own position makes distance 0, so the character stands until a target
        // arrives.
        destinationVector = this.transform.position;

        if(animator == null)
        {
            animator = GetComponent<Animator>();
        }

        if(ctrl == null)
        {
            ctrl = GetComponent<CharacterController>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Gravity is a separate fixed-speed Move, not an accumulating velocity: at -10 and a
        // deltaTime of 0.02 it moves 0.2 units down per frame.
        if(!ctrl.isGrounded)
        {
            ctrl.Move(gravity * Time.deltaTime * Vector3.up);
        }

        // While listenerGo is false the last destination is kept, so the character finishes
        // walking to the previous target.
        if(listenerGo)
        {
            destinationVector = listenerTarget;
        }

        Vector3 directionVec = destinationVector - transform.position;
        distance = directionVec.magnitude;

        // 0.5 is the arrival radius. It is compared with a distance that still includes height,
        // because y is flattened only afterwards.
        if(distance > 0.5f)
        {
            directionVec.y = 0;

            this.ctrl.Move(directionVec.normalized * this.speedMove * Time.deltaTime);

            // The factor speedRotate * deltaTime turns a fraction of the remaining angle each
            // frame, for example 2 * 0.02 = 4%, so the turn eases out.
            this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.LookRotation(directionVec), this.speedRotate * Time.deltaTime);

            if(animator != null)
            {
                animator.SetFloat("Speed", 1.0f);
            }

            // time holds the earliest moment of the next step sound, so with 0.65 steps sound at
            // most every 0.65 s.
            if(Time.time > time)
            {
                time = Time.time + stepTimeLength;
                SoundPlayer.PlaySound(soundsName);
            }
        }
        else
        {
			if(animator!=null)
            {
                animator.SetFloat("Speed", 0.0f);
            }

			// timeStay is kept apart from time, so the breath and step schedules do not disturb
			// each other.
			if(Time.time > timeStay)
			{
				timeStay = Time.time + stayTimeLength;
				
				SoundPlayer.PlaySound(soundsStayName);
			}
        }

        // These fields only mirror controller state each frame. Nothing here reads them.
        showGrounded = ctrl.isGrounded;
        showVelo = ctrl.velocity;
        showVeloMagn = ctrl.velocity.magnitude;
    }

    void OnControllerColliderHit(ControllerColliderHit collision)
    {
        // The step sound stays as set by the last landscape hit until another landscape object is
        // touched.
        if(collision.gameObject.layer == LayerMask.NameToLayer("Landscape"))
        {
            if(collision.gameObject.tag == "gravel")
            {
                soundsName = soundsGravelName;
            }
            else
            {
                soundsName = soundsForestName;
            }
        }
        else if (collision.gameObject.layer == LayerMask.NameToLayer("Item"))
        {
            // Contains also matches names such as "Svecha (2)", and one object can match several
            // checks. Each svecha hit adds 1.
            if (collision.gameObject.name.Contains("Kanistra"))
            {
                kanistra = true;
            }
            if (collision.gameObject.name.Contains("Kluch"))
            {
                kluch = true;
            }
            if (collision.gameObject.name.Contains("Svecha"))
            {
                svecha++;
            }
            if (collision.gameObject.name.Contains("Akkumulator"))
            {
                accum = true;
            }

            Destroy(collision.gameObject);

            SoundPlayer.PlaySound("take");

            // The count must equal exactly 4, so a fifth svecha makes this test fail from then on.
            if (kanistra && kluch && accum && (svecha == 4))
            {
                UserInterface.Instance.Mode = InterfaceMode.Win;
            }
        }
    }
}
