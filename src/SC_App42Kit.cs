using System.Collections.Generic;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;

/// <summary>
/// The game's App42 user requests; the answers come through SC_Listener_App42. A user found is
/// handed on as the game's own User.
/// </summary>
public static class SC_App42Kit {
	static UserService userService;

	public static void App42Init(string apiKey, string secretKey) {
		userService = new ServiceAPI(apiKey, secretKey).BuildUserService();
	}

	static global::User ToUser(com.shephertz.app42.paas.sdk.csharp.user.User u) {
		return new global::User { UserName = u.GetUserName(), UserEmail = u.GetEmail() };
	}

	public static void InitUser(string userName, string password, string email) {
		try {
			SC_Listener_App42.CreatedUser(userService.CreateUser(userName, password, email));
		} catch (App42Exception e) {
			SC_Listener_App42.Exception(e);
		}
	}

	// A user that does not exist is answered with the error, which is not a User.
	public static void getUser(string userName) {
		try {
			SC_Listener_App42.GotUser(ToUser(userService.GetUser(userName)));
		} catch (App42Exception e) {
			SC_Listener_App42.GotUser(e);
		}
	}

	public static void GetAllUsers() {
		List<global::User> users = userService.GetAllUsers().Select(ToUser).ToList();
		SC_Listener_App42.GotAllUsers(users);
	}
}
