using UnityEngine;
using System.Collections;

using System;
using System.Linq;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour
{

    //ui
    public UIButton playButton;
    public UIButton instructionsButton;
    public UIButton optionsButton;
    public UIButton trophyButton;

    public UVSprite titleButton;

    public UIStateToggleBtn musicButton;
    public UIStateToggleBtn sfxButton;
    public UIStateToggleBtn fullscreenButton;

    public UIButton facebookButton;
    public UIButton socialButton;
    public UIButton talbeVelButton;
    public UIButton giftButton;
    public UIButton exitButton;
    public MessageBox mBox;
    public MessageBox mBoxInstruct;

    //transitions
    private EZTransition _playBtnIntroTrans;
    private EZTransition _instructionsBtnIntroTrans;
    private EZTransition _optionsBtnIntroTrans;
    private EZTransition _trophyBtnIntroTrans;
    private EZTransition _titleBtnIntroTrans;
    private EZTransition _musicBtnIntroTrans;
    private EZTransition _sfxBtnIntroTrans;
    private EZTransition _facebookBtnIntroTrans;
    private EZTransition _socialBtnIntroTrans;
    private EZTransition _talbeVelBtnIntroTrans;
    private EZTransition _giftBtnIntroTrans;

    private EZTransition _playBtnExitTrans;
    private EZTransition _instructionsBtnExitTrans;
    private EZTransition _optionsBtnExitTrans;
    private EZTransition _trophyBtnExitTrans;
    private EZTransition _titleBtnExitTrans;
    private EZTransition _musicBtnExitTrans;
    private EZTransition _sfxBtnExitTrans;
    private EZTransition _facebookBtnExitTrans;
    private EZTransition _socialBtnExitTrans;
    private EZTransition _talbeVelBtnExitTrans;
    private EZTransition _giftBtnExitTrans;
    private EZTransition _selectTrans;

    //ui-related
    public UIManager uiMan;
    public GUICamera guiCamera;

    //odd behavior (ugh) related
    private bool _ofWaiting = false;
    private float _ofTimer = 0.0f;
    private string _ofUserName = string.Empty;

    private int _fullscreenWidth = 0;
    private int _fullscreenHeight = 0;

    //sound
    private AudioSource _stateChangeSound = null;

    //misc
    private string _nextScene = string.Empty;


    void Start()
    {
        //cache the screen size, which we'll use when the player switches
        //back into windowed mode
        _fullscreenWidth = Screen.currentResolution.width;
        _fullscreenHeight = Screen.currentResolution.height;

        Loading.DeactivateInstance();
        LangUtil.Initialize();

        //init ui
        playButton.spriteText.SetFont(LanguageReferences.currFont, LanguageReferences.currMaterial);
        playButton.Text = LangUtil.phrases[0];

        //init transitions
        _playBtnIntroTrans = playButton.GetTransitions(0).list[2];
        _playBtnIntroTrans.MainSubject = playButton.gameObject;
        _playBtnIntroTrans.AddSubSubject(playButton.gameObject.GetComponentInChildren(typeof(SpriteText)).gameObject);

        _titleBtnIntroTrans = new EZTransition("TitleTransShow");
        AnimParams newParams = _titleBtnIntroTrans.AddElement(EZAnimation.ANIM_TYPE.Translate);
        newParams.delay = 0.5f;
        newParams.duration = 1f;
        newParams.easing = EZAnimation.EASING_TYPE.ExponentialOut;
        newParams.mode = EZAnimation.ANIM_MODE.FromTo;
        newParams.vec = new Vector3(0f, 1200f, 0f);
        newParams.vec2 = new Vector3(0f, 350f, 0f);
        _titleBtnIntroTrans.MainSubject = titleButton.gameObject;

        _trophyBtnIntroTrans = trophyButton.GetTransitions(0).list[2];
        _optionsBtnIntroTrans = optionsButton.GetTransitions(0).list[2];
        _instructionsBtnIntroTrans = instructionsButton.GetTransitions(0).list[2];
        _talbeVelBtnIntroTrans = talbeVelButton.GetTransitions(0).list[2];
        _giftBtnIntroTrans = giftButton.GetTransitions(0).list[2];

        _musicBtnIntroTrans = new EZTransition("MusicTransShow");
        newParams = _musicBtnIntroTrans.AddElement(EZAnimation.ANIM_TYPE.Translate);
        newParams.delay = 1.5f;
        newParams.duration = 0.75f;
        newParams.easing = EZAnimation.EASING_TYPE.ExponentialOut;
        newParams.mode = EZAnimation.ANIM_MODE.FromTo;
        newParams.vec = new Vector3(-(guiCamera.CamWidth / 2f) + 85f, guiCamera.CamHeight / 2f + 150f, 100f);
        newParams.vec2 = new Vector3(-(guiCamera.CamWidth / 2f) + 85f, guiCamera.CamHeight / 2f - 85f, 100f);
        _musicBtnIntroTrans.MainSubject = musicButton.gameObject;

        _sfxBtnIntroTrans = new EZTransition("SfxTransShow");
        newParams = _sfxBtnIntroTrans.AddElement(EZAnimation.ANIM_TYPE.Translate);
        newParams.delay = 1.5f;
        newParams.duration = 0.75f;
        newParams.easing = EZAnimation.EASING_TYPE.ExponentialOut;
        newParams.mode = EZAnimation.ANIM_MODE.FromTo;
        newParams.vec = new Vector3(-(guiCamera.CamWidth / 2f) + 235f, guiCamera.CamHeight / 2f + 150f, 100f);
        newParams.vec2 = new Vector3(-(guiCamera.CamWidth / 2f) + 235f, guiCamera.CamHeight / 2f - 85f, 100f);
        _sfxBtnIntroTrans.MainSubject = sfxButton.gameObject;

        _facebookBtnIntroTrans = new EZTransition("FacebookTransShow");
        newParams = _facebookBtnIntroTrans.AddElement(EZAnimation.ANIM_TYPE.Translate);
        newParams.delay = 1.5f;
        newParams.duration = 0.75f;
        newParams.easing = EZAnimation.EASING_TYPE.ExponentialOut;
        newParams.mode = EZAnimation.ANIM_MODE.FromTo;
        newParams.vec = new Vector3(guiCamera.CamWidth / 2f - 85f, guiCamera.CamHeight / 2f + 150f, 100f);
        newParams.vec2 = new Vector3(guiCamera.CamWidth / 2f - 85f, guiCamera.CamHeight / 2f - 85f, 100f);
        _facebookBtnIntroTrans.MainSubject = facebookButton.gameObject;

        _socialBtnIntroTrans = new EZTransition("SocialTransShow");
        newParams = _socialBtnIntroTrans.AddElement(EZAnimation.ANIM_TYPE.Translate);
        newParams.delay = 1.5f;
        newParams.duration = 0.75f;
        newParams.easing = EZAnimation.EASING_TYPE.ExponentialOut;
        newParams.mode = EZAnimation.ANIM_MODE.FromTo;
        newParams.vec = new Vector3(guiCamera.CamWidth / 2f - 235f, guiCamera.CamHeight / 2f + 150f, 100f);
        newParams.vec2 = new Vector3(guiCamera.CamWidth / 2f - 235f, guiCamera.CamHeight / 2f - 85f, 100f);
        _socialBtnIntroTrans.MainSubject = socialButton.gameObject;

        _socialBtnIntroTrans.MainSubject = fullscreenButton.gameObject;

        fullscreenButton.defaultState = Screen.fullScreen ? 0 : 1;
        fullscreenButton.SetState(fullscreenButton.defaultState);

        _playBtnExitTrans = playButton.GetTransitions(3).list[0];
        _playBtnExitTrans.MainSubject = playButton.gameObject;
        _playBtnExitTrans.AddSubSubject(playButton.gameObject.GetComponentInChildren(typeof(SpriteText)).gameObject);

        _titleBtnExitTrans = new EZTransition("TitleTransHide");
        newParams = _titleBtnExitTrans.AddElement(EZAnimation.ANIM_TYPE.Translate);
        newParams.delay = 0.25f;
        newParams.duration = 0.75f;
        newParams.easing = EZAnimation.EASING_TYPE.ExponentialIn;
        newParams.mode = EZAnimation.ANIM_MODE.To;
        newParams.vec = new Vector3(0f, 1200f, 0f);
        _titleBtnExitTrans.MainSubject = titleButton.gameObject;

        _trophyBtnExitTrans = trophyButton.GetTransitions(3).list[0];
        _optionsBtnExitTrans = optionsButton.GetTransitions(3).list[0];
        _instructionsBtnExitTrans = instructionsButton.GetTransitions(3).list[0];
        _talbeVelBtnExitTrans = talbeVelButton.GetTransitions(3).list[0];
        _giftBtnExitTrans = giftButton.GetTransitions(3).list[0];

        _musicBtnExitTrans = new EZTransition("MusicTransHide");
        newParams = _musicBtnExitTrans.AddElement(EZAnimation.ANIM_TYPE.Translate);
        newParams.duration = 0.75f;
        newParams.easing = EZAnimation.EASING_TYPE.ExponentialIn;
        newParams.mode = EZAnimation.ANIM_MODE.FromTo;
        newParams.vec = new Vector3(-(guiCamera.CamWidth / 2f) + 85f, guiCamera.CamHeight / 2f - 85f, 100f);
        newParams.vec2 = new Vector3(-(guiCamera.CamWidth / 2f) + 85f, guiCamera.CamHeight / 2f + 150f, 100f);
        _musicBtnExitTrans.MainSubject = musicButton.gameObject;

        _sfxBtnExitTrans = new EZTransition("SfxTransHide");
        newParams = _sfxBtnExitTrans.AddElement(EZAnimation.ANIM_TYPE.Translate);
        newParams.duration = 0.75f;
        newParams.easing = EZAnimation.EASING_TYPE.ExponentialIn;
        newParams.mode = EZAnimation.ANIM_MODE.FromTo;
        newParams.vec = new Vector3(-(guiCamera.CamWidth / 2f) + 235f, guiCamera.CamHeight / 2f - 85f, 100f);
        newParams.vec2 = new Vector3(-(guiCamera.CamWidth / 2f) + 235f, guiCamera.CamHeight / 2f + 150f, 100f);
        _sfxBtnExitTrans.MainSubject = sfxButton.gameObject;

        _facebookBtnExitTrans = new EZTransition("FacebookTransHide");
        newParams = _facebookBtnExitTrans.AddElement(EZAnimation.ANIM_TYPE.Translate);
        newParams.duration = 0.75f;
        newParams.easing = EZAnimation.EASING_TYPE.ExponentialIn;
        newParams.mode = EZAnimation.ANIM_MODE.FromTo;
        newParams.vec = new Vector3(guiCamera.CamWidth / 2f - 85f, guiCamera.CamHeight / 2f - 85f, 100f);
        newParams.vec2 = new Vector3(guiCamera.CamWidth / 2f - 85f, guiCamera.CamHeight / 2f + 150f, 100f);
        _facebookBtnExitTrans.MainSubject = facebookButton.gameObject;

        _socialBtnExitTrans = new EZTransition("SocialTransHide");
        newParams = _socialBtnExitTrans.AddElement(EZAnimation.ANIM_TYPE.Translate);
        newParams.duration = 0.75f;
        newParams.easing = EZAnimation.EASING_TYPE.ExponentialIn;
        newParams.mode = EZAnimation.ANIM_MODE.FromTo;
        newParams.vec = new Vector3(guiCamera.CamWidth / 2f - 235f, guiCamera.CamHeight / 2f - 85f, 100f);
        newParams.vec2 = new Vector3(guiCamera.CamWidth / 2f - 235f, guiCamera.CamHeight / 2f + 150f, 100f);
        _socialBtnExitTrans.MainSubject = socialButton.gameObject;

        _socialBtnExitTrans.MainSubject = fullscreenButton.gameObject;

        _selectTrans = trophyButton.GetTransitions(3).list[2];
        _selectTrans.MainSubject = null;


        //assign transitions to uistatetogglebtn

        UIButton[] buttons = GetComponentsInChildren<UIButton>();
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].Data = _selectTrans;
            buttons[i].gameObject.AddComponent<GUIMouseListener>();
        }

        UIStateToggleBtn[] stbuttons = GetComponentsInChildren<UIStateToggleBtn>();
        for (int i = 0; i < stbuttons.Length; i++)
        {
            stbuttons[i].Data = _selectTrans;
        }

        //finish init


        fullscreenButton.gameObject.SetActiveRecursively(false);

        if ((GlobalSettings.Instance.buildSKU == GlobalSettings.SKU.MAC) ||
            (GlobalSettings.Instance.buildSKU == GlobalSettings.SKU.MAC_LITE) ||
            (GlobalSettings.Instance.buildSKU == GlobalSettings.SKU.PC) ||
            (GlobalSettings.Instance.buildSKU == GlobalSettings.SKU.PC_LITE))
        {
            socialButton.gameObject.SetActiveRecursively(false);
        }

        if (GlobalSettings.Instance.buildSKU == GlobalSettings.SKU.BROWSER_LITE)
        {
            socialButton.gameObject.SetActiveRecursively(false);
            facebookButton.gameObject.SetActiveRecursively(false);
        }

        if (!AudioManager.Instance.sfxEnabled)
        {
            sfxButton.SetToggleState(1);
        }

        if (!AudioManager.Instance.musicEnabled)
        {
            musicButton.SetToggleState(1);
        }

        _giftBtnIntroTrans.MainSubject = exitButton.gameObject;
        _giftBtnExitTrans.MainSubject = exitButton.gameObject;

        //analytics - game has been launched (we're in the main menu)
        if (GlobalSettings.Instance.mainMenuLoaded == false)
        {
            if (Google.analytics != null)
            {
                Google.analytics.logEvent("/GUI", "Main", "FirstLoad", (CommonFunctions.GetUnixTimestamp().ToString() + "_" + UnityEngine.Random.Range(0, 99999).ToString()), (int)SocialMedia.Instance.capabilities.platformType);
                Google.analytics.logEvent("/Users", "Quality", GetModelName(), (CommonFunctions.GetUnixTimestamp().ToString() + "_" + UnityEngine.Random.Range(0, 99999).ToString()), UserData.Instance.GetIntOption("DISPLAY_QUALITY"));
            }
            GlobalSettings.Instance.mainMenuLoaded = true;
        }

        //analytics - hardware used (in this case, we're delaying it a little)
        if (UserData.Instance.GetIntOption("HAS_SENT_HARDWARE") == 0)
        {
            UserData.Instance.SetIntOption("HAS_SENT_HARDWARE", 1);
            if (Google.analytics != null)
            {
                Google.analytics.logEvent("/Users", "Hardware", GetModelName(), (CommonFunctions.GetUnixTimestamp().ToString() + "_" + UnityEngine.Random.Range(0, 99999).ToString()), 0);
            }
        }

        OnIntroTransitionStart();

        //force the ui manager to init now, as it draws on the first frame, allowing us to then immediately trigger the message box
        AchievementManager achMan = AchievementManager.Instance;

        //message boxes
        mBox.prompts[0] = LangUtil.phrases[90];     //yes please
        mBox.prompts[1] = LangUtil.phrases[92];     //no thanks, I'm old school
        mBox.label = LangUtil.phrases[88];
        mBox.Initialize();

        mBoxInstruct.prompts[0] = LangUtil.phrases[84];     //no thanks, i'm hardcore
        mBoxInstruct.prompts[1] = LangUtil.phrases[90];     //sure! instructions please!
        mBoxInstruct.label = LangUtil.phrases[91];
        mBoxInstruct.Initialize();

        AspectRatio aspectRatioComp = guiCamera.GetComponent<AspectRatio>();
        if (aspectRatioComp != null)
        {
            aspectRatioComp.Changed += OnResolutionChanged;
        }
    }   //end Start()

    private string GetModelName()
    {
        return "Standalone";
    }



    void PositionElements()
    {
        //move the buttons down a bit
        musicButton.gameObject.transform.position = new Vector3(-(guiCamera.CamWidth / 2f) + 85f, guiCamera.CamHeight / 2f - 85f, 100f);
        sfxButton.gameObject.transform.position = new Vector3(-(guiCamera.CamWidth / 2f) + 235f, guiCamera.CamHeight / 2f - 85f, 100f);
        facebookButton.gameObject.transform.position = new Vector3(guiCamera.CamWidth / 2f - 85f, guiCamera.CamHeight / 2f - 85f, 100f);
        fullscreenButton.gameObject.transform.position = new Vector3(guiCamera.CamWidth / 2f - 235f, guiCamera.CamHeight / 2f - 85f, 100f);

        _musicBtnExitTrans.animParams[0].vec = new Vector3(-(guiCamera.CamWidth / 2f) + 85f, guiCamera.CamHeight / 2f - 85f, 100f);
        _musicBtnExitTrans.animParams[0].vec2 = new Vector3(-(guiCamera.CamWidth / 2f) + 85f, guiCamera.CamHeight / 2f + 150f, 100f);

        _sfxBtnExitTrans.animParams[0].vec = new Vector3(-(guiCamera.CamWidth / 2f) + 235f, guiCamera.CamHeight / 2f - 85f, 100f);
        _sfxBtnExitTrans.animParams[0].vec2 = new Vector3(-(guiCamera.CamWidth / 2f) + 235f, guiCamera.CamHeight / 2f + 150f, 100f);

        _facebookBtnExitTrans.animParams[0].vec = new Vector3(guiCamera.CamWidth / 2f - 85f, guiCamera.CamHeight / 2f - 85f, 100f);
        _facebookBtnExitTrans.animParams[0].vec2 = new Vector3(guiCamera.CamWidth / 2f - 85f, guiCamera.CamHeight / 2f + 150f, 100f);

        _socialBtnExitTrans.animParams[0].vec = new Vector3(guiCamera.CamWidth / 2f - 235f, guiCamera.CamHeight / 2f - 85f, 100f);
        _socialBtnExitTrans.animParams[0].vec2 = new Vector3(guiCamera.CamWidth / 2f - 235f, guiCamera.CamHeight / 2f + 150f, 100f);
    }


    /*** FIRST-RUN TRANSITIONS  ***/
    void OnIntroTransitionStart()
    {
        _talbeVelBtnIntroTrans.AddTransitionEndDelegate(OnIntroTransitionEnd);

        _playBtnIntroTrans.Start();
        _titleBtnIntroTrans.Start();
        _trophyBtnIntroTrans.Start();
        _optionsBtnIntroTrans.Start();
        _instructionsBtnIntroTrans.Start();
        _talbeVelBtnIntroTrans.Start();
        _facebookBtnIntroTrans.Start();
        _socialBtnIntroTrans.Start();
        _giftBtnIntroTrans.Start();
        _musicBtnIntroTrans.Start();
        _sfxBtnIntroTrans.Start();

        AudioManager.Instance.PlaySong(0);
    }

    void OnIntroTransitionEnd(EZTransition transition)
    {
        transition.RemoveTransitionEndDelegate(OnIntroTransitionEnd);
        uiMan.blockInput = false;
    }
    /*** FIRST-RUN TRANSITIONS  ***/


    /*** EXIT TRANSITIONS  ***/
    public void OnExitTransitionStart()
    {
        if (_playBtnIntroTrans.IsRunning()) { _playBtnIntroTrans.StopSafe(); }
        if (_titleBtnIntroTrans.IsRunning()) { _titleBtnIntroTrans.StopSafe(); }
        if (_trophyBtnIntroTrans.IsRunning()) { _trophyBtnIntroTrans.StopSafe(); }
        if (_optionsBtnIntroTrans.IsRunning()) { _optionsBtnIntroTrans.StopSafe(); }
        if (_instructionsBtnIntroTrans.IsRunning()) { _instructionsBtnIntroTrans.StopSafe(); }
        if (_talbeVelBtnIntroTrans.IsRunning()) { _talbeVelBtnIntroTrans.StopSafe(); }
        if (_giftBtnIntroTrans.IsRunning()) { _giftBtnIntroTrans.StopSafe(); }
        if (_facebookBtnIntroTrans.IsRunning()) { _facebookBtnIntroTrans.StopSafe(); }
        if (_socialBtnIntroTrans.IsRunning()) { _socialBtnIntroTrans.StopSafe(); }
        if (_musicBtnIntroTrans.IsRunning()) { _musicBtnIntroTrans.StopSafe(); }
        if (_sfxBtnIntroTrans.IsRunning()) { _sfxBtnIntroTrans.StopSafe(); }

        //block further input while we slide all this crap out-of-view
        uiMan.blockInput = true;

        _selectTrans.Start();

        _trophyBtnExitTrans.AddTransitionEndDelegate(OnExitTransitionEnd);

        _playBtnExitTrans.Start();
        _titleBtnExitTrans.Start();
        _trophyBtnExitTrans.Start();
        _optionsBtnExitTrans.Start();
        _instructionsBtnExitTrans.Start();
        _giftBtnExitTrans.Start();
        _talbeVelBtnExitTrans.Start();
        _musicBtnExitTrans.Start();
        _sfxBtnExitTrans.Start();
        _facebookBtnExitTrans.Start();
        _socialBtnExitTrans.Start();
    }

    void OnExitTransitionEnd(EZTransition transition)
    {
        transition.RemoveTransitionEndDelegate(OnExitTransitionEnd);

        if (_nextScene == "Quit")
        {
            Application.Quit();
        }
        else
        {
            Loading.SetLabelInstance(LangUtil.phrases[(int)LangID.LOADING]);
            Loading.ActivateInstance();
            Application.LoadLevelAsync(_nextScene);
        }
    }
    /*** END TRANSITIONS ***/

    void Update()
    {
        //check for key inputs
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PlayStateChangeSound();
            OnEscPressed();
        }
        if (Input.GetKeyDown(KeyCode.Menu))
        {
            PlayStateChangeSound();
            OnMenuPressed();
        }
        if (Input.GetKeyDown(KeyCode.Return))
        {
            PlayStateChangeSound();
            OnPlayButtonClicked();
        }

        //see if we're waiting for any incoming callbacks from odd, wonky SNS code
        if (_ofWaiting == true)
        {
            _ofTimer -= Time.deltaTime;
            if (_ofTimer <= 0f)
            {
                //bit of a hack, but see if we have a logged-in profile
                if (SocialMedia.Instance.IsUserLoggedIn() == false)
                {
                    SocialMedia.Instance.OnUserLoggedOut();
                }
                else
                {
                    if (_ofUserName != SocialMedia.Instance.GetUserName())
                    {
                        SocialMedia.Instance.OnUserLoggedIn();
                    }
                }

                _ofWaiting = false;
            }
        }
    }

    public void OnMenuPressed()
    {
        if (uiMan.blockInput == true || mBox.isActive == true || mBoxInstruct.isActive == true) { return; }

        OnOptionsBtnClick();
    }

    public void OnEscPressed()
    {
        if (uiMan.blockInput == true || mBox.isActive == true || mBoxInstruct.isActive == true) { return; }

        QuitApp();
    }

    public void OnPlayButtonClicked()
    {
        if (uiMan.blockInput == true || mBox.isActive == true || mBoxInstruct.isActive == true) { return; }

        if (UserData.Instance.GetIntOption("HAS_SEEN_INSTRUCTIONS") == 0)
        {
            UserData.Instance.SetIntOption("HAS_SEEN_INSTRUCTIONS", 1);
            mBoxInstruct.OnMessageBoxClosedEvt += onInstructMboxClosed;
            mBoxInstruct.Activate();
        }
        else
        {
            _selectTrans.MainSubject = playButton.gameObject;
            _nextScene = "CampaignSelect";

            OnExitTransitionStart();
        }
    }

    public void OnAchievementBtnClick()
    {
        _nextScene = "Achievements";

        _selectTrans.MainSubject = trophyButton.gameObject;
        OnExitTransitionStart();
    }

    public void OnOptionsBtnClick()
    {
        _nextScene = "Options";

        _selectTrans.MainSubject = optionsButton.gameObject;
        OnExitTransitionStart();
    }

    public void OnInstructionsBtnClick()
    {
        _nextScene = "Instructions";
        _selectTrans.MainSubject = instructionsButton.gameObject;
        OnExitTransitionStart();
    }

    public void OnGiftBtnClick()
    {
        _selectTrans.MainSubject = giftButton.gameObject;
        _selectTrans.Start();
    }

    public void OnExitBtnClick()
    {
        QuitApp();
    }

    public void TestMessage(string test)
    {
    }

    public void OnSocialBtnClick()
    {
        _selectTrans.MainSubject = socialButton.gameObject;
        _selectTrans.Start();

        //wacky social submenu stuff

        _ofWaiting = true;
        _ofTimer = 0.5f;
        if (SocialMedia.Instance.IsUserLoggedIn() == true)
        {
            _ofUserName = SocialMedia.Instance.GetUserName();
        }
        else
        {
            _ofUserName = string.Empty;
        }

        SocialMedia.Instance.OpenDashboard();
    }

    public void OnFacebookBtnClick()
    {
        _selectTrans.MainSubject = facebookButton.gameObject;
        _selectTrans.Start();

        Application.OpenURL("http://www.facebook.com/examplestudio");

        //unlock bonus levels via anaylytics thingy
        BonusLevels.UnlockBonus2();

    }

    public void OnTalbeVelBtnClick()
    {
        _selectTrans.MainSubject = talbeVelButton.gameObject;
        _selectTrans.Start();

        Application.OpenURL("http://www.publisher.example/blocks_pc/");
    }

    public void OnMusicBtnClick()
    {
        _selectTrans.MainSubject = musicButton.gameObject;
        _selectTrans.Start();

        if (AudioManager.Instance.musicEnabled == true)
        {
            AudioManager.Instance.musicEnabled = false;
        }
        else
        {
            AudioManager.Instance.musicEnabled = true;
        }
    }

    public void OnSfxBtnClick()
    {
        _selectTrans.MainSubject = sfxButton.gameObject;
        _selectTrans.Start();

        if (AudioManager.Instance.sfxEnabled == true)
        {
            AudioManager.Instance.sfxEnabled = false;
        }
        else
        {
            AudioManager.Instance.sfxEnabled = true;
        }
    }

    public void OnMessageBoxClosed(int index)
    {
        mBox.OnMessageBoxClosedEvt -= OnMessageBoxClosed;

        if (index == 1)
        {
            AppStore.openAppStore(false);
        }
    }

    public void onInstructMboxClosed(int index)
    {
        if (index == 1)
        {
            OnInstructionsBtnClick();
        }
        else
        {
            _selectTrans.MainSubject = playButton.gameObject;
            _nextScene = "CampaignSelect";

            OnExitTransitionStart();
        }
    }

    public void OnFullscreenBtnClick()
    {
        if (Screen.fullScreen == true)
        {
            fullscreenButton.SetState(1);
        }
        else
        {
            fullscreenButton.SetState(0);
        }

        if (Screen.fullScreen == true)
        {
            Screen.SetResolution(1024, 768, false);
        }
        else
        {
            Screen.SetResolution(_fullscreenWidth, _fullscreenHeight, true);
        }
    }

    private void OnResolutionChanged(AspectRatio sender)
    {
        StartCoroutine("DoDelayedReposition");
    }

    private IEnumerator DoDelayedReposition()
    {
        yield return null;

        PositionElements();
    }

    private void QuitApp()
    {
#if UNITY_WEBPLAYER
        //do nuthin'
#else
        PlayerPrefs.SetInt("Screenmanager Is Fullscreen mode", 0);
#endif

        _selectTrans.MainSubject = exitButton.gameObject;
        _selectTrans.Start();

        _nextScene = "Quit";
        OnExitTransitionStart();
    }


    private void PlayStateChangeSound()
    {
        if (uiMan.blockInput == false)
        {
            if (_stateChangeSound == null)
            {
                _stateChangeSound = GameObject.Find("AudioSources/StateChange").GetComponent<AudioSource>();
            }
            _stateChangeSound.Play();
        }
    }
}
