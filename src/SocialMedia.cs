/*
 * A lazily created singleton. It reads the chosen platform and the user's approval from UserData
 * and passes login state, user name, login events and dashboard requests on to a SocialPlatform it
 * owns. Init starts the platform only when asked to, and it raises the initialized event in either
 * case.
 */
using UnityEngine;

public class SocialMedia : ISocialMedia {
	public enum PlatformType {
		/// <summary>
		/// Values start at 1, so FEINT is 2 and GAME_CENTER is 3; these are the numbers Init reads
		/// from SOCIAL_MEDIA_PLATFORM.
		/// </summary>
		NONE = 1,
		FEINT,
		GAME_CENTER
	}

	public class Capabilities {
		public PlatformType platformType = PlatformType.NONE;
	}

	private static SocialMedia _inst;
	public static SocialMedia Instance {
		get {
			if (_inst == null) {
				_inst = new SocialMedia();
			}
			return _inst;
		}
	}

	public Capabilities capabilities = new Capabilities();
	private SocialPlatform _platform = new SocialPlatform();

	/// <summary>
	/// The platform is the stored choice (nothing stored counts as NONE); it is started only when
	/// login is asked for.
	/// </summary>
	public void Init(bool login) {
		int platform = UserData.Instance.GetIntOption("SOCIAL_MEDIA_PLATFORM");
		capabilities.platformType = platform == 0 ? PlatformType.NONE : (PlatformType)platform;
		if (login) {
			_platform.Start(capabilities.platformType);
		}
		RaiseInitialized();
	}

	public bool IsUserApproved() {
		return UserData.Instance.GetBoolOption("SOCIAL_MEDIA_APPROVED");
	}

	public void UserApprovedSocialMedia() {
		UserData.Instance.SetBoolOption("SOCIAL_MEDIA_APPROVED", true);
	}

	public void UserDeclinedSocialMedia() {
		UserData.Instance.SetBoolOption("SOCIAL_MEDIA_APPROVED", false);
	}

	public bool IsUserLoggedIn() {
		return _platform.IsLoggedIn;
	}

	public string GetUserName() {
		return _platform.UserName;
	}

	public void OnUserLoggedIn() {
		_platform.OnUserLoggedIn();
	}

	public void OnUserLoggedOut() {
		_platform.OnUserLoggedOut();
	}

	public void OpenDashboard() {
		_platform.OpenDashboard();
	}
}
