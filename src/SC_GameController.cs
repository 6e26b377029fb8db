/*
 * Connects the buttons of the 32 playable board squares to the game logic once the GUI manager
 * signals that its objects are ready. Awake caches the GUI manager and the game logic by scene
 * object name. Unity runs Awake before OnEnable, which subscribes to the static
 * SC_GuiManager.OnFinishedInitGameObjects event, and OnDisable unsubscribes. When the event fires,
 * OnFinishedInitGameObjects looks up each square's UIButton in sc_GuiManager.unityObjects and
 * attaches that square's handler. Each handler sends a press to sc_GameLogic.CheckersLogic with
 * the square's row and column, and a release-off or tap to HideFocus for the same square.
 */
using UnityEngine;
public class SC_GameController : MonoBehaviour
{
    /// <summary>
    /// Gives access to the unityObjects lookup, which is used only while registering. Awake must
    /// set it before the event fires, or registration fails on the first lookup.
    /// </summary>
    private SC_GuiManager sc_GuiManager;
    /// <summary>
    /// Every square handler calls into this object. All selection and highlighting goes through it,
    /// and this class keeps no board state of its own.
    /// </summary>
    private SC_GameLogic sc_GameLogic;
    
    void OnEnable()
    {
        // The event is static, so the class-level delegate holds this subscription rather than
        // this instance. If the event was raised before this line ran, this instance misses it and
        // no button gets a handler.
        SC_GuiManager.OnFinishedInitGameObjects += OnFinishedInitGameObjects;
    }

    void OnDisable()
    {
        // Without this removal, the static event keeps a reference to a disabled or destroyed
        // controller. Enabling the controller again would add a second subscription, so
        // OnFinishedInitGameObjects would run twice for one raise of the event.
        SC_GuiManager.OnFinishedInitGameObjects -= OnFinishedInitGameObjects;
    }

    /// <summary>
    /// The null checks keep any reference that is already assigned. Otherwise each manager is found
    /// by its exact scene object name. GameObject.Find returns null when no active object has that
    /// name, and the GetComponent call that follows then throws.
    /// </summary>
    void Awake()
    {
        if (sc_GuiManager == null)
            sc_GuiManager = GameObject.Find("SC_Managers").GetComponent<SC_GuiManager>();

        // The game logic lives on its own object named "SC_GameLogic", separate from
        // "SC_Managers". Renaming either object breaks startup here.
        if (sc_GameLogic == null)
            sc_GameLogic = GameObject.Find("SC_GameLogic").GetComponent<SC_GameLogic>();
    }


    void Update()
    {

    }

    /// <summary>
    /// The key text and the handler name are paired by hand in each call. A mismatch such as
    /// "Checkers_12" bound to Checkers_14 sends that button's input to another square without any
    /// error.
    /// </summary>
    public void OnFinishedInitGameObjects()
    {
        Debug.Log("SC_GameController");

        // Only squares whose row and column add up to an odd number are registered (01, 03 … 10,
        // 12 … 76), four per row across eight rows. Each key must exist in unityObjects and carry
        // a UIButton component.
        sc_GuiManager.unityObjects["Checkers_01"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_01);
        sc_GuiManager.unityObjects["Checkers_03"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_03);
        sc_GuiManager.unityObjects["Checkers_05"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_05);
        sc_GuiManager.unityObjects["Checkers_07"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_07);
        // Starting columns alternate by row. Row 0 uses columns 1, 3, 5 and 7, and row 1 switches
        // to 0, 2, 4 and 6, so 1 + 0 = 1 keeps the sum odd.
        sc_GuiManager.unityObjects["Checkers_10"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_10);
        sc_GuiManager.unityObjects["Checkers_12"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_12);
        sc_GuiManager.unityObjects["Checkers_14"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_14);
        sc_GuiManager.unityObjects["Checkers_16"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_16);
        sc_GuiManager.unityObjects["Checkers_21"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_21);
        sc_GuiManager.unityObjects["Checkers_23"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_23);
        sc_GuiManager.unityObjects["Checkers_25"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_25);
        sc_GuiManager.unityObjects["Checkers_27"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_27);
        sc_GuiManager.unityObjects["Checkers_30"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_30);
        sc_GuiManager.unityObjects["Checkers_32"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_32);
        sc_GuiManager.unityObjects["Checkers_34"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_34);
        sc_GuiManager.unityObjects["Checkers_36"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_36);
        sc_GuiManager.unityObjects["Checkers_41"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_41);
        sc_GuiManager.unityObjects["Checkers_43"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_43);
        sc_GuiManager.unityObjects["Checkers_45"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_45);
        sc_GuiManager.unityObjects["Checkers_47"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_47);
        sc_GuiManager.unityObjects["Checkers_50"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_50);
        sc_GuiManager.unityObjects["Checkers_52"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_52);
        sc_GuiManager.unityObjects["Checkers_54"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_54);
        sc_GuiManager.unityObjects["Checkers_56"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_56);
        sc_GuiManager.unityObjects["Checkers_61"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_61);
        sc_GuiManager.unityObjects["Checkers_63"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_63);
        sc_GuiManager.unityObjects["Checkers_65"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_65);
        sc_GuiManager.unityObjects["Checkers_67"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_67);
        sc_GuiManager.unityObjects["Checkers_70"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_70);
        sc_GuiManager.unityObjects["Checkers_72"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_72);
        sc_GuiManager.unityObjects["Checkers_74"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_74);
        // This is the last of the 32 registrations. Row 7 uses the same even columns as rows 1, 3
        // and 5.
        sc_GuiManager.unityObjects["Checkers_76"].GetComponent<UIButton>().
                           AddInputDelegate(Checkers_76);
    }

    /// <summary>
    /// Every handler below follows the same pattern with its own square. A PRESS selects the square
    /// through CheckersLogic. A RELEASE_OFF or TAP clears the highlight on that same square.
    /// </summary>
    public void Checkers_01(ref POINTER_INFO ptr)
    {
        // ptr is passed by ref, but only its evt field is read and nothing is written back. The
        // two checks are separate ifs, yet evt holds one value per call, so at most one branch
        // runs.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            // The row and column are the two digits of the key: "Checkers_01" gives row 0 and
            // column 1. SC_DropCollider uses the same digit split for its collider names.
            sc_GameLogic.CheckersLogic(0, 1);
        }
        // Either of these endings clears the highlight on this same square. A PRESS on its own
        // leaves it in place until one of them arrives.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
            ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // HideFocus gets the same coordinates as the CheckersLogic call above. After a drop,
            // SC_DropCollider also calls it with SC_CheckerLogic.i and j.
            sc_GameLogic.HideFocus(0, 1);
        }
    }

    public void Checkers_03(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(0, 3);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
           ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(0, 3);
        }
    }

    public void Checkers_05(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(0, 5);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(0, 5);
        }
    }

    public void Checkers_07(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(0, 7);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(0, 7);
        }
    }

    public void Checkers_10(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            // (1, 0) is on the left edge. Column 0 appears only in odd rows, because an even row
            // plus 0 would give an even sum.
            sc_GameLogic.CheckersLogic(1, 0);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(1, 0);
        }
    }

    public void Checkers_12(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(1, 2);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(1, 2);
        }
    }

    public void Checkers_14(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(1, 4);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(1, 4);
        }
    }
    
    public void Checkers_16(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(1, 6);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(1, 6);
        }
    }

    public void Checkers_21(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(2, 1);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(2, 1);
        }
    }

    public void Checkers_23(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(2, 3);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(2, 3);
        }
    }

    public void Checkers_25(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            // "Checkers_25" gives row 2 and column 5. Their sum is 2 + 5 = 7, which is odd like
            // every registered square.
            sc_GameLogic.CheckersLogic(2, 5);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(2, 5);
        }
    }

    public void Checkers_27(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(2, 7);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(2, 7);
        }
    }

    public void Checkers_30(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(3, 0);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(3, 0);
        }
    }

    public void Checkers_32(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(3, 2);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(3, 2);
        }
    }

    public void Checkers_34(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(3, 4);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(3, 4);
        }
    }

    public void Checkers_36(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            // (3, 6) is the rightmost square of an odd row. Column 7 never appears in odd rows,
            // since 3 + 7 = 10 is even.
            sc_GameLogic.CheckersLogic(3, 6);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(3, 6);
        }
    }

    public void Checkers_41(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(4, 1);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(4, 1);
        }
    }

    public void Checkers_43(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(4, 3);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(4, 3);
        }
    }

    public void Checkers_45(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(4, 5);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(4, 5);
        }
    }

    public void Checkers_47(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            // (4, 7) is the rightmost square of an even row. Both coordinates stay within 0 to 7.
            sc_GameLogic.CheckersLogic(4, 7);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(4, 7);
        }
    }

    public void Checkers_50(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(5, 0);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(5, 0);
        }
    }

    public void Checkers_52(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(5, 2);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(5, 2);
        }
    }

    public void Checkers_54(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(5, 4);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(5, 4);
        }
    }

    public void Checkers_56(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            // (5, 6) follows the odd-row pattern: 5 + 6 = 11.
            sc_GameLogic.CheckersLogic(5, 6);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(5, 6);
        }
    }

    public void Checkers_61(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(6, 1);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(6, 1);
        }
    }

    public void Checkers_63(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(6, 3);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(6, 3);
        }
    }

    public void Checkers_65(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(6, 5);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(6, 5);
        }
    }

    public void Checkers_67(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(6, 7);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(6, 7);
        }
    }

    public void Checkers_70(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            // (7, 0) is in row 7, the highest row index registered. Row and column both range from
            // 0 to 7.
            sc_GameLogic.CheckersLogic(7, 0);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
          ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(7, 0);
        }
    }

    public void Checkers_72(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(7, 2);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
         ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(7, 2);
        }
    }

    public void Checkers_74(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(7, 4);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
           ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_GameLogic.HideFocus(7, 4);
        }
    }

    public void Checkers_76(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            sc_GameLogic.CheckersLogic(7, 6);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
           ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // This is the last handler. Adding a square needs both a method like this one and a
            // matching registration in OnFinishedInitGameObjects.
            sc_GameLogic.HideFocus(7, 6);
        }
    }
}
