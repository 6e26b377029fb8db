using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One Facebook friend in the friends, invite and play-request lists; the picture is downloaded
/// from pictureURL when its row becomes visible.
/// </summary>
public class FacebookFriendInfo {
	public string FacebookID;
	public string UserName;
	public string pictureURL;
	public Texture2D picture;

	public FacebookFriendInfo(string facebookId, string userName, string pictureUrl, bool installed) {
		FacebookID = facebookId;
		UserName = userName;
		pictureURL = pictureUrl;
	}

	// The index of the friend with this id, or -1.
	public static int findInList(List<FacebookFriendInfo> list, string facebookId) {
		return list.FindIndex(f => f.FacebookID == facebookId);
	}
}
