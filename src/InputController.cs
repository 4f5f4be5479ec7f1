/*
 * Each frame copies the tap-to-go control's tapped flag and target into the CharacterMoveToPoint,
 * which then walks there. References left empty are filled once at Start.
 */
using UnityEngine;
using System.Linq;

public class InputController : MonoBehaviour
{
    public Transform dude;
    public TapToGoControl tapToGo;
    public ActionControl action;
    public CharacterMoveToPoint characterMoveToPoint;

	// Use this for initialization
	void Start ()
    {
        Setup();
	}

    void Setup()
    {
        if(tapToGo == null)
        {
            // This takes the first control of the matching type, or null if there is none. Update
            // requires tapToGo and characterMoveToPoint to be set.
            tapToGo = TouchController.Instance.Controls.FirstOrDefault(c => c is TapToGoControl) as TapToGoControl;
        }

        if(action == null)
        {
            action = TouchController.Instance.Controls.FirstOrDefault(c => c is ActionControl) as ActionControl;
        }

        // The mover is looked up only when dude is assigned.
        if((dude != null) && (characterMoveToPoint == null))
        {
            characterMoveToPoint = dude.GetComponent<CharacterMoveToPoint>();
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        characterMoveToPoint.listenerGo = tapToGo.outTapped;
        characterMoveToPoint.listenerTarget = tapToGo.outTarget;
	}
}
