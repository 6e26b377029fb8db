/*
 * Raises the results of SC_App42Kit's calls as static events, only when an event has subscribers.
 * onGetUser gets either a User or an App42Exception, so its handlers must test the type.
 */
using System;

/// <summary>
/// Raises the answers of SC_App42Kit's requests as static events.
/// </summary>
public static class SC_Listener_App42 {
	public static event Action<object> onCreatedUserApp42;
	public static event Action<Exception> OnExceptionFromApp42;
	public static event Action<object> onGetAllUsers;
	public static event Action<object> onGetUser;

	internal static void CreatedUser(object response) { if (onCreatedUserApp42 != null) onCreatedUserApp42(response); }
	internal static void Exception(Exception error) { if (OnExceptionFromApp42 != null) OnExceptionFromApp42(error); }
	internal static void GotAllUsers(object response) { if (onGetAllUsers != null) onGetAllUsers(response); }
	internal static void GotUser(object response) { if (onGetUser != null) onGetUser(response); }
}
