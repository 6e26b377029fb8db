/*
 * Bridges the static callbacks of GCMReceiver to this class's own static events: handlers are
 * added on enable and removed on disable, and each one logs, overwrites _text with a summary and
 * forwards to any subscribers. Static wrappers pass initialization, registration and token queries
 * straight to GCM. Register uses SENDER_IDS, which only Initialize(string[]) replaces, so that
 * overload must run first for other IDs to be used. Pending notifications are read from
 * GCMReceiver and cleared once fetched.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

class SC_NotificationKit : MonoBehaviour {

	public delegate void MessageReceived(Dictionary<string, object> table);
	public delegate void Registered(string regid);
	public delegate void Unregistered(string regid);
	public delegate void Error(string error);
	public delegate void DeleteMessage(int totalCnt);

	/// <summary>
	/// Holds the given dictionary reference itself; Data returns that same object.
	/// </summary>
	public class Notification {
		
		private Dictionary<string, object> data;
		
		public Notification(Dictionary<string, object> d) {
			data = d;
		}
		
		public Dictionary<string, object> Data {
			get { 
				return data;
			}
		}
		
	}

	/// <summary>
	/// Overwritten by every event, so it only ever describes the most recent one.
	/// </summary>
	private static string _text = "(null)";
	private static string[] SENDER_IDS = {"YOUR_GCM_SENDER_ID"};

	public static event MessageReceived OnMessageReceived;
	public static event Registered OnRegistered;
	public static event Unregistered OnUnregistered;
	public static event Error OnError;
	public static event DeleteMessage OnDeleteMessage;
	
	void OnEnable()
	{
		// The handlers are static, so each enabled instance adds another subscription and events
		// are forwarded once per enabled instance.
		GCMReceiver._onMessage += onMessage;
		GCMReceiver._onRegistered += onRegistered;
		GCMReceiver._onUnregistered += onUnregistered;
		GCMReceiver._onError += onError;
		GCMReceiver._onDeleteMessages += onDeleteMessages;
	}
	
	void OnDisable()
	{
		// Mirrors OnEnable so a disabled or destroyed object stops forwarding.
		GCMReceiver._onMessage -= onMessage;
		GCMReceiver._onRegistered -= onRegistered;
		GCMReceiver._onUnregistered -= onUnregistered;
		GCMReceiver._onError -= onError;
		GCMReceiver._onDeleteMessages -= onDeleteMessages;
	}

	private static void onError(string errorId)
	{
		Debug.Log("In Events: Error!!! " + errorId);
		_text = "In Events: Error: " + errorId;
		// With no subscribers the event is null and forwarding is skipped.
		if(OnError != null) OnError(errorId);
	}
	
	private static void onMessage(Dictionary<string, object> table)
	{
		Debug.Log("In Events: Message!!!");
		_text = "In Events: Message: " + Environment.NewLine;
		// Builds one "key=value" line per entry, for example "a=1" and "b=2" on separate lines.
		foreach(var key in table.Keys) {
			_text += key + "=" + table[key] + Environment.NewLine;
		}
		if(OnMessageReceived != null) OnMessageReceived(table);
	}
	
	private static void onRegistered(string registrationId)
	{
		Debug.Log("In Events: Registered!!! " + registrationId);
		_text = "In Events: Register: " + registrationId;
		if(OnRegistered != null) OnRegistered(registrationId);
	}

	private static void onUnregistered(string registrationId)
	{
		Debug.Log("In Events: Unregistered!!! " + registrationId);
		_text = "In Events: Unregister: " + registrationId;
		if(OnUnregistered != null) OnUnregistered(registrationId);
	}

	private static void onDeleteMessages(int total)
	{
		Debug.Log("In Events: DeleteMessages!!! " + total);
		_text = "In Events: DeleteMessages: " + total;
		if(OnDeleteMessage != null) OnDeleteMessage(total);
	}

	// Use this for initialization
	void Start () {
	}

	public static void Initialize(string[] senderIds) {
		GCM.Initialize();
		SENDER_IDS = senderIds;
	}
	
	public static void Initialize() {
		GCM.Initialize();
	}
	
	public static void Register() {
		GCM.Register(SENDER_IDS);
	}

	public static void Unregister() {
		GCM.Unregister();
	}

	public static bool IsRegistered() {
		return GCM.IsRegistered();
	}
	
	public static string GetDeviceToken() {
		return GCM.GetRegistrationId();
	}

	public static List<Dictionary<string, object>> GetRemoteNotifications() {	
		List<Dictionary<string, object>> notifications = GCMReceiver.Notifications;
		// A null list means nothing is pending, and the clear call is skipped.
		if (notifications != null) {
			GCMReceiver.ClearData();
		}
		return notifications;
	}

	public static void ClearRemoteNotifications() {
		GCMReceiver.ClearData();
	}

	public static void SendMessage(string msg, string userName) {
	}

	// Update is called once per frame
	void Update () {
	
	}
}
