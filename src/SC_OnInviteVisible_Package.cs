/*
 * Loads the Facebook profile picture for one row of the invite list; the row's name is its index
 * into sc_MenuLogic.InvitableFacebook. Enabling the row schedules startDownload after 0.35
 * seconds, which downloads only if the row is still visible and its name parses as a number. A
 * successful download shows the picture and stores it in the list entry.
 */
using UnityEngine;
using System.Collections;

public class SC_OnInviteVisible_Package : MonoBehaviour {
  private SC_MenuLogic sc_MenuLogic;
  private bool didDownload = false;
  private bool isVisible = false;

  void Start()
  {
    if (this.sc_MenuLogic == null)
    {
      this.sc_MenuLogic = GameObject.Find("SC_MenuLogic").GetComponent<SC_MenuLogic>();
    }
  }

  void OnDisable()
  {
    isVisible = false;
  }

  void OnEnable()
  {
    isVisible = true;
    if (!didDownload)
    {
      Invoke("startDownload", 0.35f);
    }
    else
    {
      // Reached only once a download has finished, so sc_MenuLogic is set; the cached picture
      // replaces the guest texture if that is showing.
      if (transform.FindChild("Gui_ProfilePic").gameObject.renderer.material.mainTexture == this.sc_MenuLogic.userGuestTexture)
      {
        transform.FindChild("Gui_ProfilePic").gameObject.renderer.material.mainTexture = sc_MenuLogic.InvitableFacebook[int.Parse(this.name)].picture;
      }
    }
  }

  private void startDownload()
  {
    int result;
    if (isVisible && int.TryParse(name, out result))
    {
      StartCoroutine(DownloadPicture(sc_MenuLogic.InvitableFacebook[result].pictureURL));
    }
  }

  private IEnumerator DownloadPicture( string _Url )
  {
    Debug.Log("IEnumerator DownloadPicture " + this.name);
    WWW w = new WWW(_Url);
    yield return w;

    // A failed download leaves the row as it is, to be tried again when it is next shown.
    if (w.error != null)
    {
      yield break;
    }
    Texture2D picture = w.texture;
    transform.FindChild("Gui_ProfilePic").gameObject.renderer.material.mainTexture = picture;
    sc_MenuLogic.InvitableFacebook[int.Parse(this.name)].picture = picture;
    this.didDownload = true;
  }
}
