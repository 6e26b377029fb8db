using UnityEngine;

/// <summary>
/// Drop target for one board square. It commits the move of the piece that was dragged from
/// SC_CheckerLogic.i/j onto this square, then removes captured pieces, burns, crowns and hands over
/// the turn.
/// </summary>
public class SC_DropCollider : MonoBehaviour
{
    private SC_GuiManager sc_GuiManager;
    private SC_GameLogic sc_GameLogic;
    private SC_AppWarpKit sc_AppWarpKit;

    /// <summary>
    /// Piece sprite that is shown again once the drag ends. Its parent is reactivated, so the
    /// parent must be the object that was hidden while dragging.
    /// </summary>
    public GameObject relatedChecker;
    void Awake()
    {
        if (sc_GuiManager == null)
            sc_GuiManager = GameObject.Find("SC_Managers").GetComponent<SC_GuiManager>();

        if (sc_GameLogic == null)
            sc_GameLogic = GameObject.Find("SC_GameLogic").GetComponent<SC_GameLogic>();

        if (sc_AppWarpKit == null)
            sc_AppWarpKit = GameObject.Find("SC_Managers").GetComponent<SC_AppWarpKit>();

        string r = this.gameObject.name[9].ToString();
        string c = this.gameObject.name[10].ToString();
        int rr = int.Parse(r);
        int cc = int.Parse(c);
    }

    void Update()
    {

    }

    int i, j;

    void OnEZDragDrop(EZDragDropParams parms)
    {
        // Only CancelDone is acted on. Every other drag/drop event passes through without touching
        // the board.
        if (parms.evt == EZDragDropEvent.CancelDone)
        {
            SC_CheckerLogic.isFocus = false;
            // unityObjects is keyed by GameObject name. The drag object, and a companion named
            // with a "_Tex" suffix, must both be registered.
            sc_GuiManager.unityObjects[parms.dragObj.gameObject.name].SetActive(false);
            relatedChecker.transform.parent.gameObject.SetActive(true);
            // Copies the dragged sprite's current animation index onto the restored piece, so it
            // keeps the same look (for example a king stays drawn as a king).
            relatedChecker.GetComponent<PackedSprite>().
                PlayAnim(sc_GuiManager.unityObjects[parms.dragObj.gameObject.name + "_Tex"].GetComponent<PackedSprite>().CurAnimIndex);
            sc_GuiManager.unityObjects[this.gameObject.name].SetActive(false);

            // The source square comes from the static SC_CheckerLogic.i/j. They must still hold
            // the selected square here; the code below reads them too.
            sc_GameLogic.HideFocus(SC_CheckerLogic.i, SC_CheckerLogic.j);

            // The object name is "Collider_" followed by a row digit and a column digit.
            // Index 9 is the row and index 10 the column: "Collider_25" gives toI = 2, toJ = 5.
            int toI = int.Parse(this.gameObject.name[9].ToString());
            int toJ = int.Parse(this.gameObject.name[10].ToString());

            // Copy the piece to the target, then clear the source.
            sc_GameLogic.gameMatrix[toI, toJ].spot = sc_GameLogic.gameMatrix[SC_CheckerLogic.i, SC_CheckerLogic.j].spot;
            sc_GameLogic.gameMatrix[SC_CheckerLogic.i, SC_CheckerLogic.j].spot = DefinedVars.SpotKind.Empty;

            // The target sprite plays an animation named after the SpotKind value, so every
            // SpotKind name needs a matching animation.
            sc_GuiManager.unityObjects["Checkers_" + toI.ToString() + toJ.ToString() + "_Tex"].GetComponent<PackedSprite>().
                                                            PlayAnim(sc_GameLogic.gameMatrix[toI, toJ].spot.ToString());

            Debug.Log(SC_CheckerLogic.i.ToString() + " " + SC_CheckerLogic.j.ToString() + " " + toI + " " + toJ);

            // Reset before the scan, so a plain one-step move reports no jump.
            sc_GameLogic.IsLastMoveJump = false;

            // One branch per diagonal direction. The scan covers every square from the one next to
            // the source up to the target inclusive, so a long king jump over several squares is
            // handled as well. Example: (2,1) to (4,3) checks (3,2) and (4,3). The target already
            // holds the moved piece, so it is never removed.
            if (toI > SC_CheckerLogic.i && toJ > SC_CheckerLogic.j)
            {

                for (int p = SC_CheckerLogic.i + 1, q = SC_CheckerLogic.j + 1; 
                     p <= toI && q <= toJ;
                     p++, q++)
                {
                    // A square is captured only if it holds a piece of the side opposite to
                    // playerGameSide, regular or king. Empty squares and own pieces on the path
                    // are left alone.
                    if ((sc_GameLogic.playerGameSide == DefinedVars.GameSide.Red &&
                        (sc_GameLogic.gameMatrix[p, q].spot == DefinedVars.SpotKind.BlackRegular ||
                        sc_GameLogic.gameMatrix[p, q].spot == DefinedVars.SpotKind.BlackKing)) ||
                        (sc_GameLogic.playerGameSide == DefinedVars.GameSide.Black && 
                        (sc_GameLogic.gameMatrix[p, q].spot == DefinedVars.SpotKind.RedRegular ||
                        sc_GameLogic.gameMatrix[p, q].spot == DefinedVars.SpotKind.RedKing)))
                    {
                        sc_GameLogic.RemoveChecker(p, q);
                        sc_GameLogic.IsLastMoveJump = true;
                    }
                }
            }
            else
                if (toI > SC_CheckerLogic.i && toJ < SC_CheckerLogic.j)
                {

                    for (int p = SC_CheckerLogic.i + 1, q = SC_CheckerLogic.j - 1;
                         p <= toI && q >= toJ;
                         p++, q--)
                    {
                        if ((sc_GameLogic.playerGameSide == DefinedVars.GameSide.Red &&
                            (sc_GameLogic.gameMatrix[p, q].spot == DefinedVars.SpotKind.BlackRegular ||
                            sc_GameLogic.gameMatrix[p, q].spot == DefinedVars.SpotKind.BlackKing)) ||
                            (sc_GameLogic.playerGameSide == DefinedVars.GameSide.Black &&
                            (sc_GameLogic.gameMatrix[p, q].spot == DefinedVars.SpotKind.RedRegular ||
                            sc_GameLogic.gameMatrix[p, q].spot == DefinedVars.SpotKind.RedKing)))
                        {
                            sc_GameLogic.RemoveChecker(p, q);
                            sc_GameLogic.IsLastMoveJump = true;
                        }

                    }
                }
                else
                    if (toI < SC_CheckerLogic.i && toJ > SC_CheckerLogic.j)
                    {
                        for (int p = SC_CheckerLogic.i - 1, q = SC_CheckerLogic.j + 1;
                            p >= toI && q <= toJ;
                            p--, q++)
                        {
                            if ((sc_GameLogic.playerGameSide == DefinedVars.GameSide.Red &&
                                (sc_GameLogic.gameMatrix[p, q].spot == DefinedVars.SpotKind.BlackRegular ||
                                sc_GameLogic.gameMatrix[p, q].spot == DefinedVars.SpotKind.BlackKing)) ||
                                (sc_GameLogic.playerGameSide == DefinedVars.GameSide.Black &&
                                (sc_GameLogic.gameMatrix[p, q].spot == DefinedVars.SpotKind.RedRegular ||
                                sc_GameLogic.gameMatrix[p, q].spot == DefinedVars.SpotKind.RedKing)))
                            {
                                sc_GameLogic.RemoveChecker(p, q);
                                sc_GameLogic.IsLastMoveJump = true;
                            }
                        }
                    }
                    else
                        if (toI < SC_CheckerLogic.i && toJ < SC_CheckerLogic.j)
                        {
                            for (int p = SC_CheckerLogic.i - 1, q = SC_CheckerLogic.j - 1;
                                p >= toI && q >= toJ;
                                p--, q--)
                            {
                                if ((sc_GameLogic.playerGameSide == DefinedVars.GameSide.Red &&
                                    (sc_GameLogic.gameMatrix[p, q].spot == DefinedVars.SpotKind.BlackRegular ||
                                    sc_GameLogic.gameMatrix[p, q].spot == DefinedVars.SpotKind.BlackKing)) ||
                                    (sc_GameLogic.playerGameSide == DefinedVars.GameSide.Black &&
                                    (sc_GameLogic.gameMatrix[p, q].spot == DefinedVars.SpotKind.RedRegular ||
                                    sc_GameLogic.gameMatrix[p, q].spot == DefinedVars.SpotKind.RedKing)))
                                {
                                    sc_GameLogic.RemoveChecker(p, q);
                                    sc_GameLogic.IsLastMoveJump = true;
                                }
                            }
                        }

            // The sound and ShowNextEaten depend on whether any piece was removed in the scan
            // above.
            if (sc_GameLogic.IsLastMoveJump)
            {
                sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().
                    PlaySoundEffect("SE_Eat");
                sc_GameLogic.ShowNextEaten();
            }
            else
            {
                sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().
                    PlaySoundEffect("SE_Move");
            }

            // Dragging is switched off before the burn, chain and turn steps. It is switched back
            // on below only when the same piece must keep jumping.
            sc_GameLogic.DeActivateDraggableCheckers();

            // Burn removal needs both the pending flag and Burn rules. It runs after this move's
            // own captures.
            if (sc_GameLogic.toBurn && sc_GameLogic.rules == DefinedVars.CheckersRules.Burn)
            {
                sc_GameLogic.RemoveChecker(sc_GameLogic.toBurnI, sc_GameLogic.toBurnJ);
            }
            
            // SC_CheckerLogic.i/j still hold the source square here, so the recorded move is
            // source to target.
            sc_GameLogic.SaveLastMove(SC_CheckerLogic.i, SC_CheckerLogic.j, toI, toJ);

            // The chain check runs before crowning at (toI, toJ), so it sees the piece as it was
            // before this move could make it a king.
            sc_GameLogic.CheckChained(toI, toJ);
            
            sc_GameLogic.CheckIfKing(toI, toJ);

            // The turn passes only when no further jump is pending.
            if (!sc_GameLogic.IsChained)
            {
                if (sc_GameLogic.gameMode == DefinedVars.GameMode.Multiplayer)
                {
                    sc_GameLogic.PassTurn();
                }
                else if (sc_GameLogic.gameMode == DefinedVars.GameMode.AI)
                {
                    sc_GameLogic.PassTurnAi();
                }
            }
            else
            {
                // A pending chain keeps the turn with the same player, so dragging is re-enabled.
                sc_GameLogic.ActivateDraggableCheckers();
            }
        }
    }
}
