/*
 * Turns each callback of the AppWarp client into a static event, so many components can listen
 * while the client holds a single listener. Every method checks its event for null first, so a
 * callback with no subscriber is dropped. Because the events are static, a handler stays attached
 * and keeps its object alive until it is removed.
 */
using System;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.listener;

/// <summary>
/// Receives the AppWarp client's answers and notifications and raises them as static events, which
/// the game's components subscribe to in OnEnable. SC_AppWarpKit registers one instance with the
/// client as each of its listeners.
/// </summary>
public class SC_Listener_AppWarp : ConnectionRequestListener, LobbyRequestListener, ZoneRequestListener,
	RoomRequestListener, TurnBasedRoomListener, NotifyListener {
	/// <summary>
	/// Connect and disconnect both carry a ConnectEvent but are raised through different events.
	/// </summary>
	public static event Action<ConnectEvent> onConnectToAppWarp;
	public static event Action<ConnectEvent> onDisconnectFromAppWarp;
	public static event Action<LobbyEvent> OnJoinLobbyDone;
	public static event Action<LobbyEvent> OnSubscribeLobbyDone;
	public static event Action<LobbyEvent> OnLeaveLobbyDone;
	/// <summary>
	/// The lobby's live info and a room's live info share LiveRoomInfoEvent; the room's is raised
	/// as onGetLiveRoomInfo, so subscribers must pick the right one.
	/// </summary>
	public static event Action<LiveRoomInfoEvent> OnGetLiveLobbyInfoDone;
	public static event Action<RoomEvent> OnCreateRoomDone;
	public static event Action<RoomEvent> OnDeleteRoomDone;
	public static event Action<MatchedRoomsEvent> OnMatchedRooms;
	public static event Action<LiveRoomInfoEvent> onGetLiveRoomInfo;
	public static event Action<RoomEvent> OnJoinToRoom;
	public static event Action<RoomEvent> OnSubscribeToRoom;
	public static event Action<RoomEvent> OnLeaveFromRoom;
	public static event Action<RoomEvent> OnUnSubscribeToRoom;
	/// <summary>
	/// Start-game and send-move answers are bare result bytes passed on as received.
	/// </summary>
	public static event Action<byte> OnStartGameDone;
	public static event Action<byte> OnSendMove;
	public static event Action<RoomData> OnRoomCreated;
	public static event Action<RoomData, string> OnUserJoinRoom;
	public static event Action<RoomData, string> OnUserLeftRoom;
	/// <summary>
	/// Arguments are the sender, the room id and the user whose turn is next, in the client's
	/// order.
	/// </summary>
	public static event Action<string, string, string> OnGameStarted;
	public static event Action<string, string> OnGameStopped;
	public static event Action<MoveEvent> OnMoveCompleted;
	public static event Action<ChatEvent> OnChatReceived;
	public static event Action<string, string> OnPrivateChatReceived;
	public static event Action<string, byte[], bool> OnPrivateUpdateReceived;
	public static event Action<UpdateEvent> OnUpdatePeersReceived;

	public void onConnectDone(ConnectEvent e) { if (onConnectToAppWarp != null) onConnectToAppWarp(e); }
	public void onDisconnectDone(ConnectEvent e) { if (onDisconnectFromAppWarp != null) onDisconnectFromAppWarp(e); }
	public void onJoinLobbyDone(LobbyEvent e) { if (OnJoinLobbyDone != null) OnJoinLobbyDone(e); }
	public void onSubscribeLobbyDone(LobbyEvent e) { if (OnSubscribeLobbyDone != null) OnSubscribeLobbyDone(e); }
	public void onLeaveLobbyDone(LobbyEvent e) { if (OnLeaveLobbyDone != null) OnLeaveLobbyDone(e); }
	public void onGetLiveLobbyInfoDone(LiveRoomInfoEvent e) { if (OnGetLiveLobbyInfoDone != null) OnGetLiveLobbyInfoDone(e); }
	public void onCreateRoomDone(RoomEvent e) { if (OnCreateRoomDone != null) OnCreateRoomDone(e); }
	public void onDeleteRoomDone(RoomEvent e) { if (OnDeleteRoomDone != null) OnDeleteRoomDone(e); }
	/// <summary>
	/// The answer to SC_AppWarpKit.GetRoomsInRange arrives here and is raised under a different
	/// name, OnMatchedRooms.
	/// </summary>
	public void onGetMatchedRoomsDone(MatchedRoomsEvent e) { if (OnMatchedRooms != null) OnMatchedRooms(e); }
	public void onGetLiveRoomInfoDone(LiveRoomInfoEvent e) { if (onGetLiveRoomInfo != null) onGetLiveRoomInfo(e); }
	/// <summary>
	/// The join, subscribe, leave and unsubscribe room answers are raised as OnJoinToRoom,
	/// OnSubscribeToRoom, OnLeaveFromRoom and OnUnSubscribeToRoom.
	/// </summary>
	public void onJoinRoomDone(RoomEvent e) { if (OnJoinToRoom != null) OnJoinToRoom(e); }
	public void onSubscribeRoomDone(RoomEvent e) { if (OnSubscribeToRoom != null) OnSubscribeToRoom(e); }
	public void onLeaveRoomDone(RoomEvent e) { if (OnLeaveFromRoom != null) OnLeaveFromRoom(e); }
	public void onUnSubscribeRoomDone(RoomEvent e) { if (OnUnSubscribeToRoom != null) OnUnSubscribeToRoom(e); }
	public void onStartGameDone(byte result) { if (OnStartGameDone != null) OnStartGameDone(result); }
	public void onSendMoveDone(byte result) { if (OnSendMove != null) OnSendMove(result); }
	public void onRoomCreated(RoomData room) { if (OnRoomCreated != null) OnRoomCreated(room); }
	public void onUserJoinedRoom(RoomData room, string user) { if (OnUserJoinRoom != null) OnUserJoinRoom(room, user); }
	public void onUserLeftRoom(RoomData room, string user) { if (OnUserLeftRoom != null) OnUserLeftRoom(room, user); }
	public void onGameStarted(string sender, string roomId, string nextTurn) { if (OnGameStarted != null) OnGameStarted(sender, roomId, nextTurn); }
	public void onGameStopped(string sender, string roomId) { if (OnGameStopped != null) OnGameStopped(sender, roomId); }
	public void onMoveCompleted(MoveEvent e) { if (OnMoveCompleted != null) OnMoveCompleted(e); }
	public void onChatReceived(ChatEvent e) { if (OnChatReceived != null) OnChatReceived(e); }
	/// <summary>
	/// The fromUdp flag is passed through unchanged with the sender and bytes.
	/// </summary>
	public void onPrivateUpdateReceived(string sender, byte[] update, bool fromUdp) { if (OnPrivateUpdateReceived != null) OnPrivateUpdateReceived(sender, update, fromUdp); }
	public void onUpdatePeersReceived(UpdateEvent e) { if (OnUpdatePeersReceived != null) OnUpdatePeersReceived(e); }
}
