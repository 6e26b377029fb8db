/*
 * Wraps the Facebook SDK calls the game makes. Each request passes the SDK a callback that turns
 * its FBResult into one of the static events below, so a caller subscribes first and then
 * requests. Graph answers go through Parse, which yields the JSON object or null on error, and
 * Hand, which drops null answers. An event with no subscriber is skipped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's Facebook requests; the answers come through its static events.
/// </summary>
public static class FacebookKit {
	public static event Action<bool> OnFBInitComplete;
	public static event Action<bool, string> OnLoginCallBack;
	public static event Action<Dictionary<string, object>> OnMeGraphCallBack;
	public static event Action<string> OnPictureProfileGraphCallBack;
	public static event Action<Dictionary<string, object>> OnInstalledFriendsGraphCallBack;
	public static event Action<Dictionary<string, object>> OnInvitableFriendsGraphCallBack;
	public static event Action<bool, string> OnFriendsInviteCallBack;

	static Dictionary<string, object> Parse(FBResult result) {
		if (result.Error != null) Debug.Log("Facebook: " + result.Error);
		// A text that is not a JSON object, such as an array or a bare value, also gives null
		// through the as cast.
		return result.Error == null ? MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object> : null;
	}

	// Hands a graph answer to the event's handlers, unless it is an error.
	static void Hand(FBResult result, Action<Dictionary<string, object>> handlers) {
		Dictionary<string, object> answer = Parse(result);
		if (answer != null && handlers != null) handlers(answer);
	}

	public static void InitFacebook() {
		FB.Init(() => { if (OnFBInitComplete != null) OnFBInitComplete(FB.IsLoggedIn); });
	}

	public static void Login(string scope) {
		FB.Login(scope, result => {
			Dictionary<string, object> answer = Parse(result);
			// The bool comes from FB.IsLoggedIn, not from the result; on an error the id passed on
			// is the empty string.
			if (OnLoginCallBack != null) OnLoginCallBack(FB.IsLoggedIn, answer == null ? string.Empty : (string)answer["user_id"]);
		});
	}

	public static void Logout() {
		FB.Logout();
	}

	public static void GetMeGraph() {
		FB.API("/me", result => Hand(result, OnMeGraphCallBack));
	}

	public static void GetMyPictureGraph() {
		FB.API("/me/picture", result => {
			// The url is read from the answer's nested "data" object.
			Dictionary<string, object> picture = Parse(result);
			if (picture != null && OnPictureProfileGraphCallBack != null)
				OnPictureProfileGraphCallBack((string)((Dictionary<string, object>)picture["data"])["url"]);
		});
	}

	public static void GetInstalledFriendsGraph() {
		FB.API("/me/friends", result => Hand(result, OnInstalledFriendsGraphCallBack));
	}

	public static void GetInvitableFriendsGraph() {
		FB.API("/me/invitable_friends", result => Hand(result, OnInvitableFriendsGraphCallBack));
	}

	public static void InviteFriend(string facebookId) {
		FB.AppRequest("Come and play checkers with me", new[] { facebookId }, result => {
			// The first argument is true when the request failed; the second carries the error
			// text, or else the answer text.
			if (OnFriendsInviteCallBack != null) OnFriendsInviteCallBack(result.Error != null, result.Error ?? result.Text);
		});
	}
}
