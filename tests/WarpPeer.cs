using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.listener;

// Every listener of the client, so that one proxy hears all that the server tells.
public interface WarpPeerListener : ConnectionRequestListener, LobbyRequestListener, ZoneRequestListener,
	RoomRequestListener, TurnBasedRoomListener, NotifyListener {
}

// The other user of the game server, played by a test through its own client: it records what
// the server tells it.
public class WarpPeer : DispatchProxy {
	public readonly List<KeyValuePair<string, object[]>> Heard = new List<KeyValuePair<string, object[]>>();
	public WarpClient Client;

	protected override object Invoke(MethodInfo method, object[] args) {
		Heard.Add(new KeyValuePair<string, object[]>(method.Name, args));
		return null;
	}

	public static WarpPeer Connect(string name) {
		WarpPeerListener listener = DispatchProxy.Create<WarpPeerListener, WarpPeer>();
		WarpPeer peer = (WarpPeer)listener;
		peer.Client = new WarpClient();
		peer.Client.AddConnectionRequestListener(listener);
		peer.Client.AddLobbyRequestListener(listener);
		peer.Client.AddZoneRequestListener(listener);
		peer.Client.AddRoomRequestListener(listener);
		peer.Client.AddTurnBasedRoomRequestListener(listener);
		peer.Client.AddNotificationListener(listener);
		peer.Client.Connect(name);
		peer.Client.Update();
		return peer;
	}

	// The values of the last callback of that name, after taking what waits.
	public object[] Last(string callback) {
		Client.Update();
		return Heard.Last(h => h.Key == callback).Value;
	}
}
