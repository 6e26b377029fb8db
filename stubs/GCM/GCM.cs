// Stand-in for the GCM push plugin: registration hands out an id for this device; no message
// ever arrives on this machine.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GCM {
	static string registrationId = "";

	public static void Initialize() {
	}

	public static void Register(string[] senderIds) {
		registrationId = "gcm-" + SystemInfo.deviceUniqueIdentifier;
		// Calls back at once here; on a device, registration answers later.
		if (GCMReceiver._onRegistered != null) GCMReceiver._onRegistered(registrationId);
	}

	public static void Unregister() {
		string old = registrationId;
		registrationId = "";
		if (GCMReceiver._onUnregistered != null) GCMReceiver._onUnregistered(old);
	}

	public static bool IsRegistered() {
		return registrationId.Length > 0;
	}

	public static string GetRegistrationId() {
		return registrationId;
	}
}

public class GCMReceiver : MonoBehaviour {
	public static Action<Dictionary<string, object>> _onMessage;
	public static Action<string> _onRegistered;
	public static Action<string> _onUnregistered;
	public static Action<string> _onError;
	public static Action<int> _onDeleteMessages;

	public static List<Dictionary<string, object>> Notifications { get { return null; } }

	public static void ClearData() {
	}
}
