/*
 * Holds one player's identity, balances and room and match state as plain public fields with no
 * logic; other code reads and writes them directly.
 */
using System.Collections.Generic;

/// <summary>
/// The signed-in user and the state of the current match, kept by SC_GuiManager.currentUser.
/// </summary>
public class User {
	/// <summary>
	/// Shared by every instance and read by SC_DataBaseKit.Awake, so these must be set before that
	/// component wakes.
	/// </summary>
	public static string apiKey = string.Empty;
	public static string secretKey = string.Empty;

	public string UserName;
	public string UserPWD;
	public string UserEmail;
	public string DeviceUniqueIdentifier;
	public string FacebookId;
	public string FacebookName;
	public string FacebookAccessToken;
	public string FirstName;
	public string LastName;
	public string PictureUrl;

	public long VirtualCurrency;
	/// <summary>
	/// Held as an int here, while SC_DataBaseKit stores both balances as long.
	/// </summary>
	public int RealCurrency;
	public DefinedVars.CurrencyState CurState;

	public bool IsConnectedToApp42;
	public bool IsConnectedToAppWarp;
	public bool IsConnectedToRoom;
	public bool IsRoomCreated;
	public string RoomID;
	public string CurrentRoomName;
	public int RoomBet;
	/// <summary>
	/// Starts as an empty dictionary, never null.
	/// </summary>
	public Dictionary<string, object> RoomPropeties = new Dictionary<string, object>();
	public int NumberPlayersInRoom;
	public DefinedVars.UserState CurrentUserState;

	public string Opponent;
	public string OpponentApp42Name;
	public bool GameStarted;
	public bool IsMyTurn;
	public bool IsWon;
	public bool IsDraw;
}
