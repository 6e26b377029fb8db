/*
 * Keeps one GUI manager alive across scene loads. The first instance picks a layout name from the
 * device model, spawns that layout prefab when the menu scene loads, and stretches it to the
 * screen aspect. It then indexes every object tagged "UnityObjects" by name and raises
 * OnFinishedInitGameObjects; later copies destroy themselves in Start. Update polls an open
 * touch-screen keyboard and raises the text-changed and done events, and a static notifications
 * flag is mirrored to PlayerPrefs.
 */
#region Includes
using System;
using System.Collections.Generic;
using UnityEngine;
#endregion

public class SC_GuiManager : MonoBehaviour {
	#region Fields
	public delegate void FinishedInitGameObjectsHandler();
	public static event FinishedInitGameObjectsHandler OnFinishedInitGameObjects;

	public delegate void KeyboardDonehandler(string msg);
	public static event KeyboardDonehandler OnKeyboardDone;
	public static event KeyboardDonehandler OnKeyboardTextChanged;

	public Dictionary<string, GameObject> unityObjects;

	private string prefabRef = string.Empty;
	private bool isKeyBoardOpen;

	/// <summary>
	/// Set only by the surviving instance, so only it rebuilds objects on each scene load.
	/// </summary>
	private bool shouldCallOnLevelWasLoaded = false;
	public DefinedVars.PlatformGenerations OverridePrefabRef = DefinedVars.PlatformGenerations.NONE;
	public bool isOverrideToFacebook = false;
	public bool shouldInstantiate = true;
	/// <summary>
	/// Static, so it outlives scene loads; once the first Start sets it, every later copy destroys
	/// its own GameObject.
	/// </summary>
	private static bool isInstantiate = false;

	public string msg = string.Empty;
	public string deviceToken = string.Empty;

	public TouchScreenKeyboard touchScreenKeyboard;

	[HideInInspector]
	public User currentUser;
	public DefinedVars.UserConnection userConnection;

	public static bool notifications;

    
    #endregion

    #region Unity Methods
    private void OnEnable() {

       
    }

	private void OnDisable() {

      

	}

	private void Awake() { //Called before Start
        currentUser = new User ();

		userConnection = DefinedVars.UserConnection.Default;
		// Awake runs even in copies that Start later destroys, so the static flag is re-read from
		// PlayerPrefs each time one appears.
		GetNotifications ();
	}

	private void Start () {
		if(!isInstantiate) {
			Init ();
			isInstantiate = true;
			shouldCallOnLevelWasLoaded = true;
			DontDestroyOnLoad(this);
		}else{
			Destroy(this.gameObject);
		}
	}

	private void Update() {
		if(isKeyBoardOpen) {
			// The keyboard is read only while isKeyBoardOpen, which OpenKeyboard sets together
			// with it. A final edit fires the change event before the done event, and a cancel
			// still reports the last text.
			if(!touchScreenKeyboard.text.Equals(msg)) {
				msg = touchScreenKeyboard.text;
				if(OnKeyboardTextChanged != null)
					OnKeyboardTextChanged(msg);
			}
			if(touchScreenKeyboard.done || touchScreenKeyboard.wasCanceled) {
				isKeyBoardOpen = false;
				if(OnKeyboardDone != null)
					OnKeyboardDone(msg);
			}	
		}
	}
    #endregion

    #region Custom Lib Interaction
	/// <summary>
	/// Seeding msg with the initial text means no change event fires until the user actually edits.
	/// </summary>
	public void OpenKeyboard(string _Msg) {
		isKeyBoardOpen = true;
		msg = _Msg;
		touchScreenKeyboard = TouchScreenKeyboard.Open(msg);
	}
	#endregion

    #region Levels
    public void OnLevelWasLoaded(){

		if(shouldCallOnLevelWasLoaded) {
			Debug.Log("On Scene Loaded " + Application.loadedLevelName);
			InstantiateScene();
		}
    }

	public void Init() {
		Debug.Log(this.gameObject.name);
		currentUser = new User();
		
		Debug.Log("Android");
		Debug.Log(SystemInfo.deviceModel);
		Debug.Log(SystemInfo.deviceName);
		
		// This is an exact string match, so any other model string falls to the default.
		switch(SystemInfo.deviceModel) {
		case "samsung GT-I9000T":
			prefabRef = "GalaxyS1";
			break;
		case "samsung GT-I9100":
			prefabRef = "GalaxyS2";
			break;
		case "samsung GT-I9300":
			prefabRef = "GalaxyS3";
			break;
		case "samsung GT-I9500":
			prefabRef = "GalaxyS4";
			break;
		case "samsung GT-S6500":
			prefabRef = "GalaxyMini2";
			break;
		case "samsung GT-I8190":
			prefabRef = "GalaxyMini3";
			break;
		case "samsung GT-I9190":
			prefabRef = "GalaxyMini4";
			break;
		// An unlisted model gets the Galaxy S3 layout, which the screen resize then fits.
		default:
			prefabRef = "GalaxyS3";
			break;
		}

		InstantiateScene ();
	}

	public void InstantiateScene() {
		switch(Application.loadedLevelName) {
		case "Scene_Menu":
			InitMenuButtonsLogic();
			break;
		default:
			break;
		}
	}

	private void resize(string name) {
		// For a 1080x1800 screen, 0.6 / 0.5633803 ≈ 1.065, so the width grows by about 6.5%; a
		// 1080x1920 screen gives ≈ 0.998, nearly unchanged. Only x is scaled.
		float targetaspect = 0.5633803f;
		float windowaspect = (float) Screen.width / (float) Screen.height;
		// Width is scaled by the screen aspect over the target aspect.
		float scalewidth = windowaspect / targetaspect;
		GameObject.Find(name).transform.localScale = new Vector3(scalewidth, 1, 1);
	}

	public void InitMenuButtonsLogic() {
		if(shouldInstantiate) {
			// The enum member's name replaces the device choice, so each member name must match a
			// Resources folder.
			if(OverridePrefabRef != DefinedVars.PlatformGenerations.NONE) {
				prefabRef = OverridePrefabRef.ToString();
			}
			// The layout loads from a Resources folder named after the layout, e.g.
			// "GalaxyS3/GalaxyS3Game".
			GameObject go = Instantiate ( Resources.Load ( prefabRef + "/" + prefabRef + "Game") ) as GameObject;
			resize(go.name);
		} else {
			// Without instantiation, an object named "iPhone5Game" must already be in the scene.
			resize("iPhone5Game");
		}
		// This is rebuilt on every call, dropping references from the previous scene.
		unityObjects = new Dictionary<string, GameObject> ();
		
		GameObject[] gos = GameObject.FindGameObjectsWithTag( "UnityObjects" );

		foreach(GameObject go in gos) {
			if(go.renderer != null && !go.renderer.enabled) 
				go.renderer.enabled = true;
			// Every tagged object in the menu scene needs a unique name.
			unityObjects.Add(go.name, go);
		}
		if(OnFinishedInitGameObjects != null)
			OnFinishedInitGameObjects();
	}

	public void InitGameButtonsLogic() {
		if(shouldInstantiate) {
			if(OverridePrefabRef != DefinedVars.PlatformGenerations.NONE) {
				prefabRef = OverridePrefabRef.ToString();
			}
			Instantiate ( Resources.Load ( prefabRef + "/" + prefabRef + "Game") );
		}
		unityObjects = new Dictionary<string, GameObject> ();

		GameObject[] gos = GameObject.FindGameObjectsWithTag( "UnityObjects" );
		
		foreach(GameObject go in gos) {
			if(go.renderer != null && !go.renderer.enabled) 
				go.renderer.enabled = true;
			// Unlike the menu path, a duplicate name here keeps the first object found instead of
			// throwing.
			if(!unityObjects.ContainsKey(go.name)) {
				unityObjects.Add(go.name, go);
			}
		}
		if(OnFinishedInitGameObjects != null)
			OnFinishedInitGameObjects();
	}
	#endregion

	#region Notifications
	public void GetNotifications() {
		// A missing key yields an empty string, so notifications default to off. "True" matches
		// what bool.ToString writes in SetNotifications.
		if(PlayerPrefs.GetString("Notifications") == "True")
			notifications = true;
		else
			notifications = false;
	}

	public void SetNotifications(bool _IsActive) {
		Debug.Log(_IsActive);
		notifications = _IsActive;
		PlayerPrefs.SetString("Notifications", _IsActive.ToString());
	}
	#endregion
}
