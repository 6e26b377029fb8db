/*
 * Routes taps on the friends lounge, invite friends, play requests and play invitation screens to
 * the matching methods of an SC_AddFriendLogic component. Awake finds that component and the GUI
 * manager by scene object name. OnEnable subscribes to the manager's static event, and only when
 * that event fires are the named buttons looked up in the manager's unityObjects and given
 * delegates. Each handler acts only on a tap and holds no state of its own. Row handlers pass an
 * index read from the tapped button's parent name.
 */
using UnityEngine;

public class SC_AddFriendController : MonoBehaviour {
    SC_GuiManager sc_GuiManager;
    SC_AddFriendLogic sc_AddFriendLogic;

    /// <summary>
    /// The event is static, so it keeps a reference to this component until OnDisable removes the
    /// handler.
    /// </summary>
    void OnEnable()
    {
        SC_GuiManager.OnFinishedInitGameObjects += OnFinishedInitGameObjects;
    }

    void OnDisable()
    {
        SC_GuiManager.OnFinishedInitGameObjects -= OnFinishedInitGameObjects;
    }


    /// <summary>
    /// GameObject.Find returns only active objects with that exact name; if either object is absent
    /// or inactive, GetComponent is called on null and throws here.
    /// </summary>
    void Awake()
    {
        if (sc_GuiManager == null)
        {
            sc_GuiManager = GameObject.Find("SC_Managers").GetComponent<SC_GuiManager>();
        }

        if (sc_AddFriendLogic == null)
        {
            sc_AddFriendLogic = GameObject.Find("SC_AddFriendLogic").GetComponent<SC_AddFriendLogic>();
        }
    }


    /// <summary>
    /// Buttons are bound only once this event fires, because they are reached through unityObjects
    /// rather than found directly.
    /// </summary>
    public void OnFinishedInitGameObjects()
    {
        Debug.Log("sc_AddFriendLogic");
        
        // Only these seven fixed buttons are bound in this method; the handlers that read a row
        // index from a parent name are not registered here.
        sc_GuiManager.unityObjects["Input_FriendsLounge_Back"].GetComponent<UIButton>().AddInputDelegate(Input_FriendsLounge_Back);
        sc_GuiManager.unityObjects["Input_FriendsLounge_InviteFriends"].GetComponent<UIButton>().AddInputDelegate(Input_FriendsLounge_InviteFriends);

        sc_GuiManager.unityObjects["Input_InviteFriends_Back"].GetComponent<UIButton>().AddInputDelegate(Input_InviteFriends_Back);
        sc_GuiManager.unityObjects["Input_InviteFriends_FriendsLounge"].GetComponent<UIButton>().AddInputDelegate(Input_InviteFriends_FriendsLounge);
        
        sc_GuiManager.unityObjects["Input_PlayRequests_Back"].GetComponent<UIButton>().AddInputDelegate(Input_PlayRequests_Back);

        sc_GuiManager.unityObjects["Input_PlayInvitaion_Play"].GetComponent<UIButton>().AddInputDelegate(Input_PlayInvitation_Play);
        sc_GuiManager.unityObjects["Input_PlayInvitaion_Ignore"].GetComponent<UIButton>().AddInputDelegate(Input_PlayInvitation_Ignore);
    }


    void Input_FriendsLounge_Back(ref POINTER_INFO ptr)
    {
        // Pointer events other than TAP fall through with no effect.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_AddFriendLogic.Input_FriendsLounge_BackLogic();
        }
    }

   public void Input_FriendsLounge_InviteFriends(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_AddFriendLogic.Input_FriendsLounge_InviteFriendsLogic();
        }
    }

   public void Input_FriendsLounge_PlayFriend(ref POINTER_INFO ptr)
   {
       if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
       {
           // The row number is the button parent's name parsed as an int, so each row object must
           // be named with digits only.
           sc_AddFriendLogic.Input_FriendsLounge_PlayFriendsLogic(int.Parse(ptr.targetObj.gameObject.transform.parent.name));
       }
   }

   public void Input_InviteFriends_Back(ref POINTER_INFO ptr)
   {
       if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
       {
           sc_AddFriendLogic.Input_InviteFriends_BackLogic();
       }
   }

   public void Input_InviteFriends_FriendsLounge(ref POINTER_INFO ptr)
   {
       if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
       {
           sc_AddFriendLogic.Input_InviteFriends_FriendsLoungeLogic();
       }
   }

   public void Input_InviteFriends_Invite(ref POINTER_INFO ptr)
   {
       if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
       {
           // Parsing works as for the lounge rows: a parent named "4" passes 4, while a name such
           // as "Row4" makes int.Parse throw a FormatException before the logic runs.
           sc_AddFriendLogic.Input_InviteFriends_Invite(int.Parse(ptr.targetObj.gameObject.transform.parent.name));
       }
   }

    public void Input_PlayRequests_Back(ref POINTER_INFO ptr)
   {
       if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
       {
           sc_AddFriendLogic.Input_PlayRequests_BackLogic();
       }
   }

   public void Input_PlayRequests_Play(ref POINTER_INFO ptr)
   {
       if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
       {
           sc_AddFriendLogic.Input_PlayRequests_Play(int.Parse(ptr.targetObj.gameObject.transform.parent.name));
       }
   }

    public void Input_PlayRequests_DeleteMail(ref POINTER_INFO ptr)
   {
       if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
       {
           // The parsed index is passed on without a range check, so the logic receives whatever
           // number the parent name holds.
           sc_AddFriendLogic.Input_PlayRequests_DeleteMailLogic(int.Parse(ptr.targetObj.gameObject.transform.parent.name));
       }
   }

   /// <summary>
   /// Unlike the request rows, the invitation buttons carry no index, so the logic is called with
   /// no arguments.
   /// </summary>
   public void Input_PlayInvitation_Play(ref POINTER_INFO ptr)
  {
      if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
      {
          sc_AddFriendLogic.Input_PlayInvitation_PlayLogic();
      }
  }

   public void Input_PlayInvitation_Ignore(ref POINTER_INFO ptr)
  {
      if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
      {
          sc_AddFriendLogic.Input_PlayInvitation_IgnoreLogic();
      }
  }
}
