// Stand-in for the Facebook SDK: sign-in, the graph (me, picture, friends, invitable friends) and
// app invites. Its users come from users.txt beside this file; CHECKERS_FACEBOOK_USER says which
// one this copy signs in as; the others are its friends, "installed" once they have signed in on
// this machine (kept in the services folder). Pictures lead to a blank placeholder. Answers
// arrive on the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class FBResult {
	public string Text, Error;
}

public sealed class FB {
	class Installs {
		public List<string> SignedIn = new List<string>();
		public List<string[]> Invites = new List<string[]>();
	}

	static string signedIn;

	public static bool IsLoggedIn { get { return signedIn != null; } }

	static List<string[]> Users() {
		string file = Environment.GetEnvironmentVariable("CHECKERS_FACEBOOK_USERS");
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); file == null && d != null; d = d.Parent)
			if (File.Exists(Path.Combine(d.FullName, "stubs", "Facebook", "users.txt"))) file = Path.Combine(d.FullName, "stubs", "Facebook", "users.txt");
		return File.ReadAllLines(file).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Split('|')).ToList();
	}

	static void Answer(Action<FBResult> callback, object text, string error = null) {
		FBResult result = new FBResult { Text = text == null ? null : MiniJSON.Json.Serialize(text), Error = error };
		Engine.Post(() => callback(result));
	}

	static Dictionary<string, object> Picture() {
		string url = new Uri(Path.Combine(Resources.Root, "Pictures", "Blank.png")).AbsoluteUri;
		return new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "url", url } } } };
	}

	public static void Init(Action onInitComplete) {
		Engine.Post(onInitComplete);
	}

	/// <summary>
	/// The scope is ignored in this stub. The real SDK asks the user to grant those permissions.
	/// </summary>
	public static void Login(string scope, Action<FBResult> callback) {
		List<string[]> users = Users();
		string id = Environment.GetEnvironmentVariable("CHECKERS_FACEBOOK_USER") ?? users[0][0];
		if (!users.Any(u => u[0] == id)) {
			Answer(callback, null, "no Facebook user " + id + " on this machine");
			return;
		}
		signedIn = id;
		ServiceStore.Update<Installs, bool>("facebook", i => { if (!i.SignedIn.Contains(id)) i.SignedIn.Add(id); return true; });
		Answer(callback, new Dictionary<string, object> { { "user_id", id } });
	}

	public static void Logout() {
		signedIn = null;
	}

	// Graph paths: /me, /me/picture, /me/friends (installed), /me/invitable_friends.
	public static void API(string query, Action<FBResult> callback) {
		if (signedIn == null) {
			Answer(callback, null, "not signed in");
			return;
		}
		List<string[]> users = Users();
		string[] me = users.First(u => u[0] == signedIn);
		List<string> installed = ServiceStore.Update<Installs, List<string>>("facebook", i => i.SignedIn);
		switch (query) {
		case "/me":
			Dictionary<string, object> result = new Dictionary<string, object> { { "id", me[0] }, { "name", me[1] }, { "first_name", me[2] }, { "last_name", me[3] } };
			if (me.Length > 4 && me[4].Length > 0) result["email"] = me[4];
			Answer(callback, result);
			break;
		case "/me/picture":
			Answer(callback, Picture());
			break;
		case "/me/friends":
		case "/me/invitable_friends":
			bool wantInstalled = query == "/me/friends";
			Answer(callback, new Dictionary<string, object> { { "data", users.Where(u => u[0] != signedIn && installed.Contains(u[0]) == wantInstalled)
				.Select(u => (object)new Dictionary<string, object> { { "id", u[0] }, { "name", u[1] }, { "picture", Picture() }, { "installed", wantInstalled } }).ToList() } });
			break;
		// Any other graph path fails in this stub, whereas the real graph answers many more.
		default:
			Answer(callback, null, "unknown graph path " + query);
			break;
		}
	}

	public static void AppRequest(string message, string[] to, Action<FBResult> callback) {
		if (signedIn == null) {
			Answer(callback, null, "not signed in");
			return;
		}
		// No dialog is shown in this stub: the invite is recorded at once, while the real SDK lets
		// the user pick, confirm or cancel.
		int request = ServiceStore.Update<Installs, int>("facebook", i => { i.Invites.Add(new[] { signedIn }.Concat(to).ToArray()); return i.Invites.Count; });
		Answer(callback, new Dictionary<string, object> { { "request", request.ToString() }, { "to", to.ToList() } });
	}
}
