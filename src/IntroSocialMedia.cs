/*
 * Start hides both prompts, scales them and fills their localized texts. It then shows a loading
 * status, initializes social media without a login prompt, and requests MainMenu asynchronously.
 * The prompt handlers store the chosen platform in UserData. StartSocialMedia then subscribes to
 * ISocialMedia.OnInitializedEvt and initializes with or without login. OnSocialMediaInitialized
 * sets approval to match the stored choice and calls LoadGame, which unsubscribes and loads
 * MainMenu. The login, logout and dashboard callbacks also reach LoadGame, but only once
 * isInitialized is set.
 */
using UnityEngine;

public class IntroSocialMedia : MonoBehaviour
{
	
	public GameObject prompt;
	public GameObject prompt2;
	public SpriteText txtStatus;
	public GameObject cancel;
	public GUICamera guiCamera;
	public SpriteText ofTitleText;
	public SpriteText ofDescText;
	public SpriteText ofgcTitleText;
	public SpriteText ofgcDescText;
	public UIButton ofEnableFeint;
	public UIButton ofIgnore;
	public UIButton ofgcEnableFeint;
	public UIButton ofgcEnableGamecenter;
	public UIButton ofgcIgnore;
	
	/// <summary>
	/// Set true by StartSocialMedia only when a platform other than NONE or 0 is stored; OnCancel
	/// clears it.
	/// </summary>
	public bool waitForLogin = false;
	public bool isLoggedIn = false;
	/// <summary>
	/// Set by OnSocialMediaInitialized; the profile and dashboard callbacks wait for it before
	/// loading.
	/// </summary>
	public bool isInitialized = false;
	
	float _loginTimer = 0f;
	int timer = 0;
	SocialMedia.PlatformType _waitingPlatform = SocialMedia.PlatformType.NONE;
	
	int updateCount = -10;
	// Use this for initialization
	void Start ()
	{
		prompt.SetActiveRecursively(false);
		prompt2.SetActiveRecursively(false);
		
		PositionElements();
		UpdateLanguage();
		
		txtStatus.gameObject.SetActiveRecursively(false);
		cancel.SetActiveRecursively(false);
		
		prompt.SetActiveRecursively(false);
		prompt2.SetActiveRecursively(false);
		
		// Login is an in-menu option, so initialize without prompting
		txtStatus.gameObject.SetActiveRecursively(true);
		txtStatus.Text = LangUtil.phrases[(int)LangID.LOADING_SHORT] + "...";
		
		SocialMedia.Instance.Init(false);
		Application.LoadLevelAsync("MainMenu");
	}
	
	void PositionElements()
	{
		// Uses the smaller of the two ratios for a uniform scale, so a width ratio of 1.5 with a
		// height ratio of 1.2 scales both prompts by 1.2.
		float refRes = guiCamera.WidthRatio > guiCamera.HeightRatio ? guiCamera.HeightRatio : guiCamera.WidthRatio;
		prompt.transform.localScale = new Vector3(refRes, refRes, 1f);	
		prompt2.transform.localScale = new Vector3(refRes, refRes, 1f);	
	}
	
	/// <summary>
	/// Each label gets the current language font before its text, and the text is looked up in
	/// LangUtil.phrases by LangID index.
	/// </summary>
	void UpdateLanguage()
	{
		ofTitleText.SetFont(LanguageReferences.currFont, LanguageReferences.currMaterial);
		ofDescText.SetFont(LanguageReferences.currFont, LanguageReferences.currMaterial);
		ofEnableFeint.spriteText.SetFont(LanguageReferences.currFont, LanguageReferences.currMaterial);
		ofIgnore.spriteText.SetFont(LanguageReferences.currFont, LanguageReferences.currMaterial);
		
		ofTitleText.Text = LangUtil.phrases[(int)LangID.SOCIAL_MEDIA_TITLE];
		ofDescText.Text = LangUtil.phrases[(int)LangID.SOCIAL_MEDIA_DESCRIPTION];
		ofEnableFeint.Text = LangUtil.phrases[(int)LangID.SOCIAL_MEDIA_FEINT_ASK];
		ofIgnore.Text = LangUtil.phrases[(int)LangID.SOCIAL_MEDIA_IGNORE];
		
		ofgcTitleText.SetFont(LanguageReferences.currFont, LanguageReferences.currMaterial);
		ofgcDescText.SetFont(LanguageReferences.currFont, LanguageReferences.currMaterial);
		ofgcEnableFeint.spriteText.SetFont(LanguageReferences.currFont, LanguageReferences.currMaterial);
		ofgcEnableGamecenter.spriteText.SetFont(LanguageReferences.currFont, LanguageReferences.currMaterial);
		ofgcIgnore.spriteText.SetFont(LanguageReferences.currFont, LanguageReferences.currMaterial);
		
		ofgcTitleText.Text = LangUtil.phrases[(int)LangID.GAME_CENTER_TITLE];
		ofgcDescText.Text = LangUtil.phrases[(int)LangID.GAME_CENTER_DESCRIPTION];
		ofgcEnableFeint.Text = LangUtil.phrases[(int)LangID.SOCIAL_MEDIA_FEINT_ASK];
		ofgcEnableGamecenter.Text = LangUtil.phrases[(int)LangID.GAME_CENTER_ASK];
		ofgcIgnore.Text = LangUtil.phrases[(int)LangID.SOCIAL_MEDIA_IGNORE];
	}
	
	/// <summary>
	/// Each choice handler stores the platform first, because StartSocialMedia reads the choice
	/// back from UserData.
	/// </summary>
	void OnEnableFeint()
	{
		UserData.Instance.SetIntOption("SOCIAL_MEDIA_PLATFORM", (int)SocialMedia.PlatformType.FEINT);
		StartSocialMediaDelay();
	}
	
	void OnEnableGameCenter()
	{
		UserData.Instance.SetIntOption("SOCIAL_MEDIA_PLATFORM", (int)SocialMedia.PlatformType.GAME_CENTER);
		StartSocialMediaDelay();
	}
	
	void OnIgnoreFeint()
	{
		UserData.Instance.SetIntOption("SOCIAL_MEDIA_PLATFORM", (int)SocialMedia.PlatformType.NONE);
		StartSocialMediaDelay();
	}
	
	/// <summary>
	/// Skips initialization and goes straight to LoadGame with no platform stored.
	/// </summary>
	void OnCancel()
	{
		UserData.Instance.SetIntOption("SOCIAL_MEDIA_PLATFORM", (int)SocialMedia.PlatformType.NONE);
		waitForLogin = false;
		LoadGame();
	}
	
	
	/// <summary>
	/// Calls StartSocialMedia straight away, with no wait.
	/// </summary>
	void StartSocialMediaDelay()
	{
		StartSocialMedia();
	}
	
	void StartSocialMedia()
	{
		int platform = UserData.Instance.GetIntOption("SOCIAL_MEDIA_PLATFORM");
		
		Debug.Log("Starting social media");
		
		Debug.Log("Deactivating Prompt");
		prompt.SetActiveRecursively(false);
		txtStatus.gameObject.SetActiveRecursively(false);
		txtStatus.Text = string.Empty;

		Debug.Log("Adding event listeners");
		// Subscribing before Init lets an initialization event raised during Init still reach the
		// handler.
		ISocialMedia.OnInitializedEvt += OnSocialMediaInitialized;
		
		Debug.Log("StartSocialMedia: User Option: " + platform);
		// Both NONE's value and a stored 0 count as no login.
		if(platform == (int)SocialMedia.PlatformType.NONE || platform == 0)
		{
			Debug.Log("StartSocialMedia - User Should Not Log In");
			waitForLogin = false;
			// Need to not show any login stuff
			SocialMedia.Instance.Init(false);
		}
		else
		{
			Debug.Log("StartSocialMedia - User Should Log In");
			waitForLogin = true;
			SocialMedia.Instance.Init(true);
		}
	}
	
	void OnSocialMediaInitialized()
	{
		Debug.Log ("Social Media Initialized.");
		isInitialized = true;
		
		// Only an exact NONE counts as declined here; any other stored value takes the approval
		// path.
		if (UserData.Instance.GetIntOption ("SOCIAL_MEDIA_PLATFORM") == (int)SocialMedia.PlatformType.NONE) {
			Debug.Log ("User declined social media. Setting approval to false");
			SocialMedia.Instance.UserDeclinedSocialMedia ();
		} else {
			Debug.Log ("User approved social media.");
			// Approval is recorded only if it is not already set.
			if (!SocialMedia.Instance.IsUserApproved ()) {
				Debug.Log ("Social media is unapproved. Approving it now.");
				SocialMedia.Instance.UserApprovedSocialMedia ();
			}
		}
		
		// Loading state to continue
		LoadGame();
	}
	
	void LoadGame()
	{
		// The event is reached through the type, so the handler stays attached after this scene
		// unless removed here.
		ISocialMedia.OnInitializedEvt -= OnSocialMediaInitialized;
		
		cancel.SetActiveRecursively(false);
		
		txtStatus.SetFont(LanguageReferences.currFont, LanguageReferences.currMaterial);
		txtStatus.Text = LangUtil.phrases[(int)LangID.LOADING];		
		
		Application.LoadLevelAsync("MainMenu");
	}
	
	void OnProfileLoggedIn()
	{
		isLoggedIn = true;
		Debug.Log("Profile logged in. Moving to the next state");
		// This state must still take an update to update the texts
		if(isInitialized)
		{
			LoadGame();
		}
	}
	
	void OnProfileLoggedOut()
	{
		// A logout is recorded as declining social media before the boot continues.
		SocialMedia.Instance.UserDeclinedSocialMedia ();
		// We should continue the next boot process and go to the menus
		if(isInitialized)
		{
			LoadGame();
		}
	}
	
	void OnDashboardClosed()
	{
		if(isInitialized)
		{
			LoadGame();
		}
	}
}
