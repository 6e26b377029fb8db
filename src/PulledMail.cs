/// <summary>
/// One challenge mail, as SC_DataBaseKit.PullMail hands it over through OnMailPulled.
/// </summary>
public class PulledMail {
	public string id;
	public string inviterId;
	public long betAmount;
	public string state;
	public string inviteDate;
	public bool havePulled;
}
