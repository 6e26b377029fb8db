// Stand-in for the AppWarp client library: the result and event objects the game reads.
using System.Collections.Generic;

namespace com.shephertz.app42.gaming.multiplayer.client {

	/// <summary>
	/// Only three of AppWarp's result codes are defined in this stub; the library's own class has
	/// more, such as its authentication and connection error codes.
	/// </summary>
	public class WarpResponseResultCode {
		public const byte SUCCESS = 0;
		public const byte RESOURCE_NOT_FOUND = 2;
		public const byte BAD_REQUEST = 4;
	}
}

namespace com.shephertz.app42.gaming.multiplayer.client.command {
}

namespace com.shephertz.app42.gaming.multiplayer.client.message {
}

namespace com.shephertz.app42.gaming.multiplayer.client.events {

	public class RoomData {
		public string Id, Name, Owner;

		public string getId() { return Id; }
		public string getName() { return Name; }
		public string getRoomOwner() { return Owner; }
	}

	public class ConnectEvent {
		internal byte result;

		public byte getResult() { return result; }
	}

	public class LobbyEvent {
		internal byte result;

		public byte getResult() { return result; }
	}

	public class RoomEvent {
		internal byte result;
		internal RoomData data;

		public byte getResult() { return result; }
		public RoomData getData() { return data; }
	}

	public class LiveRoomInfoEvent {
		internal byte result;
		internal RoomData data;
		internal string[] joinedUsers;
		internal Dictionary<string, object> properties;

		public byte getResult() { return result; }
		public RoomData getData() { return data; }
		// Null when nobody is in the room.
		public string[] getJoinedUsers() { return joinedUsers; }
		public Dictionary<string, object> getProperties() { return properties; }
	}

	public class MatchedRoomsEvent {
		internal byte result;
		internal RoomData[] rooms;

		public byte getResult() { return result; }
		public RoomData[] getRoomsData() { return rooms; }
	}

	public class MoveEvent {
		internal string sender, moveData, nextTurn;

		public string getSender() { return sender; }
		public string getMoveData() { return moveData; }
		public string getNextTurn() { return nextTurn; }
	}

	public class ChatEvent {
		internal string sender, message;

		public string getSender() { return sender; }
		public string getMessage() { return message; }
	}

	public class UpdateEvent {
		internal byte[] update;

		public byte[] getUpdate() { return update; }
	}
}
