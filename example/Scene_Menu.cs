using UnityEngine;

/// <summary>
/// The objects of the scene Scene_Menu as the Unity scene holds them, with the inspector values
/// the scene sets. The layout itself is loaded by SC_GuiManager from Resources.
/// </summary>
public static class Scene_Menu {
	public static void Load() {
		Engine.LoadScene(() => {
			GameObject managers = new GameObject("SC_Managers") { tag = "UnityObjects" };
			managers.AddComponent<SC_GuiManager>().OverridePrefabRef = DefinedVars.PlatformGenerations.GalaxyS3;
			managers.AddComponent<SC_AppWarpKit>();
			managers.AddComponent<SC_DataBaseKit>();
			managers.AddComponent<SC_AudioManager>();
			managers.AddComponent<SC_NotificationKit>();
			managers.AddComponent<GCMReceiver>();

			new GameObject("SC_GameLogic") { tag = "UnityObjects" }.AddComponent<SC_GameLogic>();
			SC_MenuLogic menu = new GameObject("SC_MenuLogic") { tag = "UnityObjects" }.AddComponent<SC_MenuLogic>();
			menu._InstalledFriendsItemContainer = (GameObject)Resources.Load("Rows/InstalledFriendRow");
			menu._InvitableFriendsItemContainer = (GameObject)Resources.Load("Rows/InvitableFriendRow");
			menu._PlayRequestsItemContainer = (GameObject)Resources.Load("Rows/PlayRequestRow");
			menu._CreditsContainer = (GameObject)Resources.Load("Rows/CreditsContainer");

			new GameObject("SC_MenuController").AddComponent<SC_MenuController>();
			new GameObject("SC_GameController").AddComponent<SC_GameController>();
		});
	}
}
