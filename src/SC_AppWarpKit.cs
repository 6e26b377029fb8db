/*
 * Forwards the game's multiplayer requests to the single AppWarp client, one method per request,
 * and pumps that client every frame. Nothing here returns an answer. WarpInit is static and must
 * run before any instance method, since those call GetInstance with no null check.
 */
using System.Collections.Generic;
using UnityEngine;
using com.shephertz.app42.gaming.multiplayer.client;

/// <summary>
/// Every AppWarp request of the game goes through this component on SC_Managers. The answers come
/// back through SC_Listener_AppWarp's events, handed on by the client in Update.
/// </summary>
public class SC_AppWarpKit : MonoBehaviour {

	public static void WarpInit(string apiKey, string secretKey) {
		WarpClient.initialize(apiKey, secretKey);
		// One listener object serves all six listener kinds, so every answer funnels into that
		// class's static events.
		SC_Listener_AppWarp listener = new SC_Listener_AppWarp();
		WarpClient.GetInstance().AddConnectionRequestListener(listener);
		WarpClient.GetInstance().AddLobbyRequestListener(listener);
		WarpClient.GetInstance().AddZoneRequestListener(listener);
		WarpClient.GetInstance().AddRoomRequestListener(listener);
		WarpClient.GetInstance().AddTurnBasedRoomRequestListener(listener);
		WarpClient.GetInstance().AddNotificationListener(listener);
	}

	/// <summary>
	/// Pumping is skipped while GetInstance gives null, so this component can run before WarpInit.
	/// </summary>
	void Update() {
		if (WarpClient.GetInstance() != null)
			WarpClient.GetInstance().Update();
	}

	public void connectToAppWarp(string userName) {
		WarpClient.GetInstance().Connect(userName);
	}

	public void DisconnectFromAppWarp() {
		WarpClient.GetInstance().Disconnect();
	}

	public void JoinToLobby() {
		WarpClient.GetInstance().JoinLobby();
	}

	public void SubscribeToLobby() {
		WarpClient.GetInstance().SubscribeLobby();
	}

	public void UnSubscribeLobby() {
		WarpClient.GetInstance().UnsubscribeLobby();
	}

	public void GetLiveLobbyInfo() {
		WarpClient.GetInstance().GetLiveLobbyInfo();
	}

	/// <summary>
	/// The table properties and turn time go to the client unchanged; the answer arrives as
	/// OnCreateRoomDone.
	/// </summary>
	public void CreateTurnBaseRoom(string name, string owner, int maxUsers, Dictionary<string, object> tableProperties, int turnTime) {
		WarpClient.GetInstance().CreateTurnRoom(name, owner, maxUsers, tableProperties, turnTime);
	}

	/// <summary>
	/// The rooms found arrive as OnMatchedRooms.
	/// </summary>
	public void GetRoomsInRange(int minUsers, int maxUsers) {
		WarpClient.GetInstance().GetRoomsInRange(minUsers, maxUsers);
	}

	public void GetLiveRoomInfo(string roomId) {
		WarpClient.GetInstance().GetLiveRoomInfo(roomId);
	}

	public void JoinToRoom(string roomId) {
		WarpClient.GetInstance().JoinRoom(roomId);
	}

	/// <summary>
	/// Subscribing is a separate request from JoinToRoom; its answer arrives as OnSubscribeToRoom,
	/// and UnRegisterFromRoom's as OnUnSubscribeToRoom.
	/// </summary>
	public void RegisterToRoom(string roomId) {
		WarpClient.GetInstance().SubscribeRoom(roomId);
	}

	public void UnRegisterFromRoom(string roomId) {
		WarpClient.GetInstance().UnsubscribeRoom(roomId);
	}

	public void LeaveFromRoom(string roomId) {
		WarpClient.GetInstance().LeaveRoom(roomId);
	}

	public void DeleteRoom(string roomId) {
		WarpClient.GetInstance().DeleteRoom(roomId);
	}

	/// <summary>
	/// The client's answer code arrives as OnStartGameDone.
	/// </summary>
	public void StartGame() {
		WarpClient.GetInstance().startGame();
	}

	public void StopGame() {
		WarpClient.GetInstance().stopGame();
	}

	/// <summary>
	/// The result code for this client arrives as OnSendMove.
	/// </summary>
	public void sendMove(string moveData) {
		WarpClient.GetInstance().sendMove(moveData);
	}

	public void sendChat(string message) {
		WarpClient.GetInstance().SendChat(message);
	}

	/// <summary>
	/// The bytes are sent as given; DefinedVars.GetBytes and GetString convert text to and from
	/// UTF-8 for this. The receiver gets them as OnPrivateUpdateReceived.
	/// </summary>
	public void sendPrivateUpdate(string userName, byte[] update) {
		WarpClient.GetInstance().sendPrivateUpdate(userName, update);
	}

	/// <summary>
	/// Peers get the bytes as OnUpdatePeersReceived.
	/// </summary>
	public void SendUpdateToUsersInRoom(byte[] update) {
		WarpClient.GetInstance().SendUpdatePeers(update);
	}
}
