/*
 * Reacts to the end of a checker drag by clearing the shared focus flag, asking the game logic to
 * re-enable draggable checkers and hiding the focus at the stored coordinates. The coordinates and
 * flag are static, so every checker shares one value.
 */
using UnityEngine;

public class SC_CheckerLogic : MonoBehaviour {

    SC_GameLogic sc_GameLogic;

    /// <summary>
    /// HideFocus receives whatever pair was last stored here by any checker.
    /// </summary>
    public static int i = -1, j = -1;
    public static bool isFocus = false;

	// Use this for initialization
	void Start () {

        // An object named "SC_GameLogic" with that component must exist.
        if(sc_GameLogic == null) {
            sc_GameLogic = GameObject.Find("SC_GameLogic").GetComponent<SC_GameLogic>();
        }
	}
	
    void OnEZDragDrop(EZDragDropParams parms) {
        switch(parms.evt) {
            case EZDragDropEvent.Begin:
                break;

            case EZDragDropEvent.Update:
                break;

            case EZDragDropEvent.DragEnter:
                break;

            // Fall-through gives a completed drop and a cancelled drag the same cleanup.
            case EZDragDropEvent.Dropped:
            case EZDragDropEvent.CancelDone:
                isFocus = false;
                sc_GameLogic.ActivateDraggableCheckers();
                sc_GameLogic.HideFocus(i, j);

                break;
        }
    }
}
