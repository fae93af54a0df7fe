// Stand-in for the sign-in platform behind SocialMedia (the OpenFeint and Game Center services): never signed in, opens no dashboard.
using UnityEngine;

public class SocialPlatform
{
	public SocialMedia.PlatformType platformType = SocialMedia.PlatformType.NONE;

	public bool IsLoggedIn {
		get { return false; }
	}

	public string UserName {
		get { return string.Empty; }
	}

	public void Start (SocialMedia.PlatformType type)
	{
		platformType = type;
	}

	public void OnUserLoggedIn ()
	{
		Debug.Log ("SocialPlatform: user logged in");
	}

	public void OnUserLoggedOut ()
	{
		Debug.Log ("SocialPlatform: user logged out");
	}

	public void OpenDashboard ()
	{
		Debug.Log ("SocialPlatform: no dashboard for " + platformType);
	}
}
