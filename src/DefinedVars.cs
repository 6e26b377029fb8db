using System.Text;

/// <summary>
/// The game's constants, enums and helpers. In GameMode, Multiplayer is the online game and AI the
/// game against the bot.
/// </summary>
public static class DefinedVars {
	public const int BoardSize = 8;

	public enum SpotKind { Empty, Blocked, BlackRegular, BlackKing, RedRegular, RedKing };
	public enum GameSide { Black, Red };
	public enum GameMode { AI, Multiplayer };
	public enum CheckersRules { Official, Burn };
	public enum MenuState { Default, Login, EmailLoggin, Register, CurrencyPick, Lobby, Loading, Game, GameMenu, GameOver, Rematch, DoubleTheBet,
		FriendsLounge, InviteFriends, PlayRequests, InApp, Credits, NotEnoughMoney, CreditCard, FirstCreditCard, NewCreditCard };
	public enum LoadingType { Loading, Searching, WaitingForOpponent };
	public enum KeyboardState { Chat, Search, Email, Password, RegisterEmail, RegisterPassword, RegisterRePassword, Coupon, Amount,
		CC_Email, CC_FullName, CC_Number, CC_CVC, CC_Exp };
	public enum UserConnection { Default, Guest, Facebook };
	public enum UserState { Nothing, Host, Client };
	public enum CurrencyState { VirtualCurrency, RealCurrency };
	// Each name other than NONE is a layout folder under Resources (see SC_GuiManager.Init).
	public enum PlatformGenerations { NONE, GalaxyS1, GalaxyS2, GalaxyS3, GalaxyS4, GalaxyMini2, GalaxyMini3, GalaxyMini4 };

	public static byte[] GetBytes(string str) {
		return Encoding.UTF8.GetBytes(str);
	}

	public static string GetString(byte[] bytes) {
		return Encoding.UTF8.GetString(bytes);
	}
}
