// Stand-in for the AppWarp client and its game server. The server's state (users, lobby, turn-based
// rooms and each user's waiting events) lives in the services folder (ServiceStore), so copies of
// the game on this machine meet there. Every request is answered, and every notification
// delivered, as an event that the client hands to its listeners in Update (the frame loop).
using System;
using System.Collections.Generic;
using System.Linq;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.listener;

namespace com.shephertz.app42.gaming.multiplayer.client.listener {

	// The callbacks of the client, one per answer or notification, grouped as the client's
	// listeners are.
	public interface ConnectionRequestListener {
		void onConnectDone(ConnectEvent e);
		void onDisconnectDone(ConnectEvent e);
	}

	public interface LobbyRequestListener {
		void onJoinLobbyDone(LobbyEvent e);
		void onSubscribeLobbyDone(LobbyEvent e);
		void onLeaveLobbyDone(LobbyEvent e);
		void onGetLiveLobbyInfoDone(LiveRoomInfoEvent e);
	}

	public interface ZoneRequestListener {
		void onCreateRoomDone(RoomEvent e);
		void onDeleteRoomDone(RoomEvent e);
		void onGetMatchedRoomsDone(MatchedRoomsEvent e);
	}

	public interface RoomRequestListener {
		void onGetLiveRoomInfoDone(LiveRoomInfoEvent e);
		void onJoinRoomDone(RoomEvent e);
		void onSubscribeRoomDone(RoomEvent e);
		void onLeaveRoomDone(RoomEvent e);
		void onUnSubscribeRoomDone(RoomEvent e);
	}

	public interface TurnBasedRoomListener {
		void onStartGameDone(byte result);
		void onSendMoveDone(byte result);
	}

	public interface NotifyListener {
		void onRoomCreated(RoomData room);
		void onUserJoinedRoom(RoomData room, string user);
		void onUserLeftRoom(RoomData room, string user);
		void onGameStarted(string sender, string roomId, string nextTurn);
		void onGameStopped(string sender, string roomId);
		void onMoveCompleted(MoveEvent e);
		void onChatReceived(ChatEvent e);
		void onPrivateUpdateReceived(string sender, byte[] update, bool fromUdp);
		void onUpdatePeersReceived(UpdateEvent e);
	}
}

namespace com.shephertz.app42.gaming.multiplayer.client {

	public class WarpClient {
		public class Room {
			public string Id, Name, Owner, NextTurn;
			public int MaxUsers, TurnTime;
			public bool Started;
			public Dictionary<string, string> Properties = new Dictionary<string, string>();
			public List<string> Joined = new List<string>(), Subscribed = new List<string>();
		}

		public class Player {
			public bool Connected, InLobby, LobbySubscribed;
			public string RoomId;
			public List<Message> Inbox = new List<Message>();
		}

		// A waiting event: the callback's name and its values.
		public class Message {
			public string Kind, Sender, Text, NextTurn;
			public byte Result;
			public byte[] Bytes;
			public Room Room;
			public Room[] Rooms;
		}

		public class State {
			public Dictionary<string, Player> Players = new Dictionary<string, Player>();
			public Dictionary<string, Room> Rooms = new Dictionary<string, Room>();
			public int LastRoom;
		}

		static WarpClient instance;
		readonly List<ConnectionRequestListener> connectionListeners = new List<ConnectionRequestListener>();
		readonly List<LobbyRequestListener> lobbyListeners = new List<LobbyRequestListener>();
		readonly List<ZoneRequestListener> zoneListeners = new List<ZoneRequestListener>();
		readonly List<RoomRequestListener> roomListeners = new List<RoomRequestListener>();
		readonly List<TurnBasedRoomListener> turnBasedListeners = new List<TurnBasedRoomListener>();
		readonly List<NotifyListener> notifyListeners = new List<NotifyListener>();
		string user;
		DateTime seen;

		/// <summary>
		/// Both keys are ignored in this stub, unlike AppWarp, which uses them to authenticate the
		/// client with its cloud service.
		/// </summary>
		public static void initialize(string apiKey, string secretKey) {
			instance = new WarpClient();
		}

		public static WarpClient GetInstance() {
			return instance;
		}

		public void AddConnectionRequestListener(ConnectionRequestListener listener) {
			connectionListeners.Add(listener);
		}

		public void AddLobbyRequestListener(LobbyRequestListener listener) {
			lobbyListeners.Add(listener);
		}

		public void AddZoneRequestListener(ZoneRequestListener listener) {
			zoneListeners.Add(listener);
		}

		public void AddRoomRequestListener(RoomRequestListener listener) {
			roomListeners.Add(listener);
		}

		public void AddTurnBasedRoomRequestListener(TurnBasedRoomListener listener) {
			turnBasedListeners.Add(listener);
		}

		public void AddNotificationListener(NotifyListener listener) {
			notifyListeners.Add(listener);
		}

		static Player PlayerOf(State s, string name) {
			Player p;
			if (!s.Players.TryGetValue(name, out p)) s.Players[name] = p = new Player();
			return p;
		}

		static void Tell(State s, string to, Message m) {
			PlayerOf(s, to).Inbox.Add(m);
		}

		static RoomData Data(Room r) {
			return r == null ? null : new RoomData { Id = r.Id, Name = r.Name, Owner = r.Owner };
		}

		// The room of that id, or null.
		static Room RoomOf(State s, string roomId) {
			Room r;
			return roomId != null && s.Rooms.TryGetValue(roomId, out r) ? r : null;
		}

		static byte Found(Room r) {
			return r == null ? WarpResponseResultCode.RESOURCE_NOT_FOUND : WarpResponseResultCode.SUCCESS;
		}

		void Request(Action<State, Player> action) {
			if (user == null) return;
			ServiceStore.Update<State, bool>("appwarp", s => {
				action(s, PlayerOf(s, user));
				return true;
			});
		}

		public void Connect(string userName) {
			user = userName;
			// Connect answers success every time in this stub, while AppWarp's can fail, as when
			// its server cannot be reached.
			Request((s, me) => {
				me.Connected = true;
				me.Inbox.Clear();
				Tell(s, user, new Message { Kind = "connect" });
			});
		}

		public void Disconnect() {
			Request((s, me) => {
				LeaveRoom(s, me);
				me.Connected = me.InLobby = me.LobbySubscribed = false;
				Tell(s, user, new Message { Kind = "disconnect" });
			});
		}

		public void JoinLobby() {
			Request((s, me) => { me.InLobby = true; Tell(s, user, new Message { Kind = "joinLobby" }); });
		}

		public void SubscribeLobby() {
			Request((s, me) => { me.LobbySubscribed = true; Tell(s, user, new Message { Kind = "subscribeLobby" }); });
		}

		public void LeaveLobby() {
			Request((s, me) => { me.InLobby = false; Tell(s, user, new Message { Kind = "leaveLobby" }); });
		}

		public void UnsubscribeLobby() {
			// No answer is sent in this stub, unlike AppWarp, which calls onUnSubscribeLobbyDone
			// on its lobby listeners.
			Request((s, me) => me.LobbySubscribed = false);
		}

		public void GetLiveLobbyInfo() {
			Request((s, me) => Tell(s, user, new Message {
				Kind = "lobbyInfo",
				Room = new Room { Id = "lobby", Name = "lobby", Joined = s.Players.Where(p => p.Value.Connected && p.Value.InLobby).Select(p => p.Key).ToList() }
			}));
		}

		public void CreateTurnRoom(string name, string owner, int maxUsers, Dictionary<string, object> properties, int turnTime) {
			Request((s, me) => {
				Room r = new Room { Id = (++s.LastRoom).ToString(), Name = name, Owner = owner, MaxUsers = maxUsers, TurnTime = turnTime };
				foreach (KeyValuePair<string, object> p in properties ?? new Dictionary<string, object>()) r.Properties[p.Key] = p.Value.ToString();
				s.Rooms[r.Id] = r;
				Tell(s, user, new Message { Kind = "createRoom", Room = r });
				foreach (KeyValuePair<string, Player> p in s.Players.Where(p => p.Value.Connected && p.Value.LobbySubscribed))
					Tell(s, p.Key, new Message { Kind = "roomCreated", Room = r });
			});
		}

		public void DeleteRoom(string roomId) {
			Request((s, me) => {
				Room r = RoomOf(s, roomId);
				if (r != null) s.Rooms.Remove(roomId);
				Tell(s, user, new Message { Kind = "deleteRoom", Room = r, Result = Found(r) });
			});
		}

		public void GetRoomsInRange(int minUsers, int maxUsers) {
			Request((s, me) => Tell(s, user, new Message {
				Kind = "matchedRooms",
				Rooms = s.Rooms.Values.Where(r => r.Joined.Count >= minUsers && r.Joined.Count <= maxUsers).ToArray()
			}));
		}

		public void GetLiveRoomInfo(string roomId) {
			Request((s, me) => {
				Room r = RoomOf(s, roomId);
				Tell(s, user, new Message { Kind = "roomInfo", Room = r ?? new Room { Id = roomId }, Result = Found(r) });
			});
		}

		public void JoinRoom(string roomId) {
			Request((s, me) => {
				Room r = RoomOf(s, roomId);
				if (r == null || (r.Joined.Count >= r.MaxUsers && !r.Joined.Contains(user))) {
					Tell(s, user, new Message { Kind = "joinRoom", Room = r, Result = WarpResponseResultCode.RESOURCE_NOT_FOUND });
					return;
				}
				if (me.RoomId != r.Id) LeaveRoom(s, me);
				foreach (string other in r.Joined.Union(r.Subscribed).Distinct()) Tell(s, other, new Message { Kind = "userJoined", Room = r, Sender = user });
				if (!r.Joined.Contains(user)) r.Joined.Add(user);
				me.RoomId = r.Id;
				Tell(s, user, new Message { Kind = "joinRoom", Room = r });
			});
		}

		public void SubscribeRoom(string roomId) {
			Request((s, me) => {
				Room r = RoomOf(s, roomId);
				if (r != null && !r.Subscribed.Contains(user)) r.Subscribed.Add(user);
				Tell(s, user, new Message { Kind = "subscribeRoom", Room = r, Result = Found(r) });
			});
		}

		public void UnsubscribeRoom(string roomId) {
			Request((s, me) => {
				Room r = RoomOf(s, roomId);
				if (r != null) r.Subscribed.Remove(user);
				Tell(s, user, new Message { Kind = "unsubscribeRoom", Room = r, Result = Found(r) });
			});
		}

		public void LeaveRoom(string roomId) {
			Request((s, me) => {
				Room r = RoomOf(s, roomId);
				if (r != null && me.RoomId == r.Id) LeaveRoom(s, me);
				Tell(s, user, new Message { Kind = "leaveRoom", Room = r, Result = Found(r) });
			});
		}

		void LeaveRoom(State s, Player me) {
			Room r = RoomOf(s, me.RoomId);
			if (r == null) return;
			r.Joined.Remove(user);
			r.Subscribed.Remove(user);
			me.RoomId = null;
			foreach (string other in r.Joined.Union(r.Subscribed).Distinct()) Tell(s, other, new Message { Kind = "userLeft", Room = r, Sender = user });
		}

		// The first user who joined the room has the first turn.
		public void startGame() {
			Request((s, me) => {
				Room r = RoomOf(s, me.RoomId);
				if (r == null || r.Joined.Count == 0) {
					Tell(s, user, new Message { Kind = "startGameDone", Result = WarpResponseResultCode.BAD_REQUEST });
					return;
				}
				r.Started = true;
				r.NextTurn = r.Joined[0];
				Tell(s, user, new Message { Kind = "startGameDone" });
				foreach (string u in r.Joined) Tell(s, u, new Message { Kind = "gameStarted", Sender = user, Room = r, NextTurn = r.NextTurn });
			});
		}

		public void stopGame() {
			// Nothing answers the caller in this stub, unlike AppWarp, which calls onStopGameDone.
			// A call outside a started room is dropped silently.
			Request((s, me) => {
				Room r = RoomOf(s, me.RoomId);
				if (r == null || !r.Started) return;
				r.Started = false;
				foreach (string u in r.Joined) Tell(s, u, new Message { Kind = "gameStopped", Sender = user, Room = r });
			});
		}

		// Only the user whose turn it is may move; the turn then passes to the other user.
		public void sendMove(string moveData) {
			// Turns never time out in this stub: the room's TurnTime is stored but unused, while
			// AppWarp's server passes the turn on once it runs out. The next turn always goes to
			// the first joined user other than the mover, so with three or more users the turn
			// only moves between the first two, where AppWarp gives turns to the joined users in
			// order.
			Request((s, me) => {
				Room r = RoomOf(s, me.RoomId);
				if (r == null || !r.Started || r.NextTurn != user) {
					Tell(s, user, new Message { Kind = "sendMoveDone", Result = WarpResponseResultCode.BAD_REQUEST });
					return;
				}
				r.NextTurn = r.Joined.FirstOrDefault(u => u != user) ?? user;
				Tell(s, user, new Message { Kind = "sendMoveDone" });
				foreach (string u in r.Joined) Tell(s, u, new Message { Kind = "move", Sender = user, Text = moveData, NextTurn = r.NextTurn });
			});
		}

		public void SendChat(string message) {
			// No answer goes back to the sender in this stub, unlike AppWarp, which calls
			// onSendChatDone.
			Request((s, me) => {
				Room r = RoomOf(s, me.RoomId);
				if (r != null)
					foreach (string u in r.Joined) Tell(s, u, new Message { Kind = "chat", Sender = user, Text = message });
			});
		}

		public void sendPrivateUpdate(string toUser, byte[] update) {
			Request((s, me) => {
				if (toUser != null && PlayerOf(s, toUser).Connected) Tell(s, toUser, new Message { Kind = "privateUpdate", Sender = user, Bytes = update });
			});
		}

		public void SendUpdatePeers(byte[] update) {
			Request((s, me) => {
				Room r = RoomOf(s, me.RoomId);
				if (r != null)
					foreach (string u in r.Joined.Where(u => u != user)) Tell(s, u, new Message { Kind = "updatePeers", Sender = user, Bytes = update });
			});
		}

		// Hands the waiting events to the listeners; called once a frame.
		public void Update() {
			DateTime changed = ServiceStore.Changed("appwarp");
			if (user == null || changed == seen) return;
			seen = changed;
			List<Message> inbox = ServiceStore.Update<State, List<Message>>("appwarp", s => {
				Player me = PlayerOf(s, user);
				List<Message> taken = me.Inbox.ToList();
				me.Inbox.Clear();
				return taken;
			});
			foreach (Message m in inbox) Deliver(m);
		}

		static void Each<T>(List<T> listeners, Action<T> call) {
			foreach (T l in listeners.ToList()) call(l);
		}

		void Deliver(Message m) {
			RoomData data = Data(m.Room);
			switch (m.Kind) {
			case "connect": Each(connectionListeners, l => l.onConnectDone(new ConnectEvent { result = m.Result })); break;
			case "disconnect": Each(connectionListeners, l => l.onDisconnectDone(new ConnectEvent { result = m.Result })); break;
			case "joinLobby": Each(lobbyListeners, l => l.onJoinLobbyDone(new LobbyEvent { result = m.Result })); break;
			case "subscribeLobby": Each(lobbyListeners, l => l.onSubscribeLobbyDone(new LobbyEvent { result = m.Result })); break;
			case "leaveLobby": Each(lobbyListeners, l => l.onLeaveLobbyDone(new LobbyEvent { result = m.Result })); break;
			case "lobbyInfo":
			case "roomInfo":
				LiveRoomInfoEvent info = new LiveRoomInfoEvent {
					result = m.Result, data = data,
					joinedUsers = m.Room == null || m.Room.Joined.Count == 0 ? null : m.Room.Joined.ToArray(),
					properties = m.Room == null ? null : m.Room.Properties.ToDictionary(p => p.Key, p => (object)p.Value)
				};
				if (m.Kind == "lobbyInfo") Each(lobbyListeners, l => l.onGetLiveLobbyInfoDone(info)); else Each(roomListeners, l => l.onGetLiveRoomInfoDone(info));
				break;
			case "createRoom": Each(zoneListeners, l => l.onCreateRoomDone(new RoomEvent { result = m.Result, data = data })); break;
			case "deleteRoom": Each(zoneListeners, l => l.onDeleteRoomDone(new RoomEvent { result = m.Result, data = data })); break;
			case "matchedRooms": Each(zoneListeners, l => l.onGetMatchedRoomsDone(new MatchedRoomsEvent { result = m.Result, rooms = m.Rooms.Select(Data).ToArray() })); break;
			case "joinRoom": Each(roomListeners, l => l.onJoinRoomDone(new RoomEvent { result = m.Result, data = data })); break;
			case "subscribeRoom": Each(roomListeners, l => l.onSubscribeRoomDone(new RoomEvent { result = m.Result, data = data })); break;
			case "leaveRoom": Each(roomListeners, l => l.onLeaveRoomDone(new RoomEvent { result = m.Result, data = data })); break;
			case "unsubscribeRoom": Each(roomListeners, l => l.onUnSubscribeRoomDone(new RoomEvent { result = m.Result, data = data })); break;
			case "startGameDone": Each(turnBasedListeners, l => l.onStartGameDone(m.Result)); break;
			case "sendMoveDone": Each(turnBasedListeners, l => l.onSendMoveDone(m.Result)); break;
			case "roomCreated": Each(notifyListeners, l => l.onRoomCreated(data)); break;
			case "userJoined": Each(notifyListeners, l => l.onUserJoinedRoom(data, m.Sender)); break;
			case "userLeft": Each(notifyListeners, l => l.onUserLeftRoom(data, m.Sender)); break;
			case "gameStarted": Each(notifyListeners, l => l.onGameStarted(m.Sender, m.Room.Id, m.NextTurn)); break;
			case "gameStopped": Each(notifyListeners, l => l.onGameStopped(m.Sender, m.Room.Id)); break;
			case "move": Each(notifyListeners, l => l.onMoveCompleted(new MoveEvent { sender = m.Sender, moveData = m.Text, nextTurn = m.NextTurn })); break;
			case "chat": Each(notifyListeners, l => l.onChatReceived(new ChatEvent { sender = m.Sender, message = m.Text })); break;
			case "privateUpdate": Each(notifyListeners, l => l.onPrivateUpdateReceived(m.Sender, m.Bytes, false)); break;
			case "updatePeers": Each(notifyListeners, l => l.onUpdatePeersReceived(new UpdateEvent { update = m.Bytes })); break;
			}
		}
	}
}
