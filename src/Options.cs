/*
 * Runs the options screen. Start builds every EZTransition once and wires up the buttons.
 * LateUpdate then loads the saved settings into the controls a frame later and starts the entry
 * animations. The click handlers write changes through UserData, AudioManager, QualitySettings and
 * Screen. UIManager.instance.blockInput is the shared gate: Start sets it, the end of the
 * background entry fade clears it, and the exit sequence sets it again before the main menu scene
 * loads. The arrows step _currIndex across panel pages bounded by optionsCount, while the display
 * page sorts supported resolutions into 4:3, 16:9 and 16:10 lists that the aspect and resolution
 * buttons cycle through.
 */
using System.Collections;
using UnityEngine;

public class Options : MonoBehaviour
{
		// Use this for initialization
		void Awake ()
		{
		}

		/// <summary>
		/// Runs before the first LateUpdate, so the transitions and translated labels it creates
		/// already exist when InitDisplay2Options and StartTransitions use them. Input stays
		/// blocked from here until the background entry fade ends in OnStartTransitionEnd.
		/// </summary>
		void Start ()
		{
				UIManager.instance.blockInput = true;
				// LangUtil must be initialized before UpdateLanguage below, because UpdateLanguage
				// reads LangUtil.phrases.
				LangUtil.Initialize ();
				Loading.DeactivateInstance ();

				// Set up the language data
				UpdateLanguage ();
				
				// Hide the gui camera until the animations are ready
				guiCam.HideAll ();

				// Remove the OpenFeint and developer panels from display
				panelManager.RemoveChild (panelOFGC.gameObject);
				panelManager.RemoveChild (panelOpenFeint.gameObject);
				// optionsCount is the page count that UpdateIndex and both arrow handlers clamp
				// _currIndex against; it is lowered by two in total here as panels are taken out
				// of panelManager.
				optionsCount--;
				panelManager.RemoveChild (panelDeveloper.gameObject);
				optionsCount--;
				
				// Define the animations
				_selectTrans = new EZTransition ("SelectTrans");
				// One shared punch-scale pulse of 0.3 on each axis over 0.75 s. Every control
				// receives it as Data further down, and each handler sets MainSubject just before
				// Start, so it animates whichever control was assigned last.
				AnimParams data = _selectTrans.AddElement (EZAnimation.ANIM_TYPE.PunchScale);
				data.duration = 0.75f;
				data.vec = new Vector3 (0.3f, 0.3f, 0.3f);
				
				// Panels grow from 0.3 to full scale after a 0.3 s delay plus 0.7 s of animation,
				// so they finish at 1.0 s. That is the same moment the 1.0 s background fade ends
				// and input is unblocked.
				_panelsTransIn = new EZTransition ("PanelsTransIn");
				data = _panelsTransIn.AddElement (EZAnimation.ANIM_TYPE.Scale);
				data.duration = 0.7f;
				data.delay = 0.3f;
				data.mode = EZAnimation.ANIM_MODE.FromTo;
				data.vec = new Vector3 (0.3f, 0.3f, 0.3f);
				data.vec2 = new Vector3 (1, 1, 1);
				data.easing = EZAnimation.EASING_TYPE.ExponentialOut;
				
				data = _panelsTransIn.AddElement (EZAnimation.ANIM_TYPE.FadeSprite);
				data.duration = 0.7f;
				data.delay = 0.3f;
				data.mode = EZAnimation.ANIM_MODE.FromTo;
				data.color = new Color (0, 0, 0, 0);
				data.color2 = new Color (1, 1, 1, 1);
				data.easing = EZAnimation.EASING_TYPE.ExponentialOut;
				
				data = _panelsTransIn.AddElement (EZAnimation.ANIM_TYPE.FadeText);
				data.duration = 0.7f;
				data.delay = 0.3f;
				data.mode = EZAnimation.ANIM_MODE.FromTo;
				data.color = new Color (0, 0, 0, 0);
				// Text fades to opaque black, while sprites fade to opaque white, so each keeps
				// its own final color.
				data.color2 = new Color (0, 0, 0, 1);
				data.easing = EZAnimation.EASING_TYPE.ExponentialOut;
				_panelsTransIn.MainSubject = panelManagerParent;
				
				// Each control's GameObject is added as a sub-subject, so the scale and fade
				// elements also drive the nested labels, toggles, sprites and radio buttons, not
				// only panelManagerParent.
				Component[] children = panelManager.GetComponentsInChildren (typeof(SpriteText));
				for (int i = 0; i < children.Length; ++i) {
						_panelsTransIn.AddSubSubject (children [i].gameObject);
				}
				
				children = panelManager.GetComponentsInChildren (typeof(UIStateToggleBtn));
				for (int i = 0; i < children.Length; ++i) {
						_panelsTransIn.AddSubSubject (children [i].gameObject);
				}
				
				children = panelManager.GetComponentsInChildren (typeof(UVSprite));
				for (int i = 0; i < children.Length; ++i) {
						_panelsTransIn.AddSubSubject (children [i].gameObject);
				}
				
				children = panelManager.GetComponentsInChildren (typeof(UIRadioBtn));
				for (int i = 0; i < children.Length; ++i) {
						_panelsTransIn.AddSubSubject (children [i].gameObject);
				}

				// Do not fade in the arrows
				arrowLeft.controlIsEnabled = false;
				// The left arrow is marked disabled because _currIndex starts at 0. ShowArrow only
				// fades an arrow in when controlIsEnabled is false, so this flag doubles as the
				// arrow's hidden state. Only the right arrow joins the panel fade-in.
				_panelsTransIn.AddSubSubject (arrowRight.gameObject);

				// The exit mirrors the entry: it shrinks to scale 0 and fades to transparent over
				// 0.7 s with ExponentialIn, and has no delay.
				_panelsTransOut = new EZTransition ("PanelsTransOut");
				data = _panelsTransOut.AddElement (EZAnimation.ANIM_TYPE.Scale);
				data.duration = 0.7f;
				data.mode = EZAnimation.ANIM_MODE.To;
				data.easing = EZAnimation.EASING_TYPE.ExponentialIn;
				data.vec = new Vector3 (0, 0, 0);
				
				data = _panelsTransOut.AddElement (EZAnimation.ANIM_TYPE.FadeSprite);
				data.duration = 0.7f;
				data.mode = EZAnimation.ANIM_MODE.To;
				data.easing = EZAnimation.EASING_TYPE.ExponentialIn;
				data.color = new Color (0, 0, 0, 0);
				
				data = _panelsTransOut.AddElement (EZAnimation.ANIM_TYPE.FadeText);
				data.duration = 0.7f;
				data.mode = EZAnimation.ANIM_MODE.To;
				data.color = new Color (0, 0, 0, 0);
				data.easing = EZAnimation.EASING_TYPE.ExponentialIn;
				_panelsTransOut.MainSubject = panelManagerParent;
				
				// Buttons are gathered from panelManagerParent rather than panelManager, so the
				// exit also picks up UIButtons that sit outside the panel manager itself.
				children = panelManagerParent.GetComponentsInChildren (typeof(UIButton));
				for (int i = 0; i < children.Length; ++i) {
						_panelsTransOut.AddSubSubject (children [i].gameObject);
				}
				
				children = panelManager.GetComponentsInChildren (typeof(UIStateToggleBtn));
				for (int i = 0; i < children.Length; ++i) {
						_panelsTransOut.AddSubSubject (children [i].gameObject);
				}
				
				children = panelManager.GetComponentsInChildren (typeof(SpriteText));
				for (int i = 0; i < children.Length; ++i) {
						_panelsTransOut.AddSubSubject (children [i].gameObject);
				}
				
				children = panelManager.GetComponentsInChildren (typeof(UVSprite));
				for (int i = 0; i < children.Length; ++i) {
						_panelsTransOut.AddSubSubject (children [i].gameObject);
				}
				
				children = panelManager.GetComponentsInChildren (typeof(UIRadioBtn));
				for (int i = 0; i < children.Length; ++i) {
						_panelsTransOut.AddSubSubject (children [i].gameObject);
				}
				
				// The background fades in from transparent and grows from 0.3 to 1 over 1.0 s; its
				// end delegate, added in StartTransitions, is what unblocks input.
				_bgTransIn = new EZTransition ("BgTransIn");
				data = _bgTransIn.AddElement (EZAnimation.ANIM_TYPE.FadeSprite);
				data.duration = 1.0f;
				data.mode = EZAnimation.ANIM_MODE.FromTo;
				data.easing = EZAnimation.EASING_TYPE.ExponentialOut;
				data.color = new Color (0, 0, 0, 0);
				data.color2 = new Color (1, 1, 1, 1);
				
				data = _bgTransIn.AddElement (EZAnimation.ANIM_TYPE.Scale);
				data.duration = 1.0f;
				data.mode = EZAnimation.ANIM_MODE.FromTo;
				data.easing = EZAnimation.EASING_TYPE.ExponentialOut;
				data.vec = new Vector3 (0.3f, 0.3f, 0.3f);
				data.vec2 = new Vector3 (1, 1, 1);
				_bgTransIn.MainSubject = background.gameObject;
				
				// Translate in To mode moves the title from wherever it was placed to the local
				// position (0, 475, 90).
				_titleTransIn = new EZTransition ("TitleTransIn");
				data = _titleTransIn.AddElement (EZAnimation.ANIM_TYPE.Translate);
				data.duration = 1.0f;
				data.mode = EZAnimation.ANIM_MODE.To;
				data.easing = EZAnimation.EASING_TYPE.ExponentialOut;
				data.vec = new Vector3 (0, 475, 90);
				_titleTransIn.MainSubject = title;
				
				_backBtnTransIn = new EZTransition ("BackBtnTransIn");
				data = _backBtnTransIn.AddElement (EZAnimation.ANIM_TYPE.Translate);
				data.duration = 1.0f;
				data.easing = EZAnimation.EASING_TYPE.ExponentialOut;
				data.mode = EZAnimation.ANIM_MODE.To;
				// Target is 180 in from the left edge and 100 up from the bottom. With CamWidth
				// 1024 and CamHeight 768 that is (-332, -284, 0); PositionElements starts the
				// button at y -584, so it slides 300 units up.
				data.vec = new Vector3 (-(guiCam.CamWidth / 2) + 180, -(guiCam.CamHeight / 2) + 100, 0);
				_backBtnTransIn.MainSubject = backButton.gameObject;
				
				_bgTransOut = new EZTransition ("BgTransOut");
				data = _bgTransOut.AddElement (EZAnimation.ANIM_TYPE.FadeSprite);
				data.duration = 1.0f;
				data.mode = EZAnimation.ANIM_MODE.To;
				data.easing = EZAnimation.EASING_TYPE.ExponentialIn;
				data.color = new Color (0, 0, 0, 0);
				_bgTransOut.MainSubject = background.gameObject;
				
				data = _bgTransOut.AddElement (EZAnimation.ANIM_TYPE.Scale);
				data.duration = 1.0f;
				data.mode = EZAnimation.ANIM_MODE.To;
				data.easing = EZAnimation.EASING_TYPE.ExponentialIn;
				data.vec = new Vector3 (0, 0, 0);
				
				_titleTransOut = new EZTransition ("TitleTransOut");
				data = _titleTransOut.AddElement (EZAnimation.ANIM_TYPE.Translate);
				data.duration = 1.0f;
				data.mode = EZAnimation.ANIM_MODE.To;
				data.easing = EZAnimation.EASING_TYPE.ExponentialIn;
				// The title leaves upward to y 1000, which is well above the 475 it entered at.
				data.vec = new Vector3 (0, 1000, 90);
				_titleTransOut.MainSubject = title;
				
				_backBtnTransOut = new EZTransition ("BackBtnTransOut");
				data = _backBtnTransOut.AddElement (EZAnimation.ANIM_TYPE.Translate);
				data.duration = 1.0f;
				data.easing = EZAnimation.EASING_TYPE.ExponentialIn;
				data.mode = EZAnimation.ANIM_MODE.To;
				// The button goes back to the off-screen spot PositionElements started it at, 200
				// below the bottom edge, and gets a 0.5 punch scale at the same time.
				data.vec = new Vector3 (-(guiCam.CamWidth / 2) + 180, -(guiCam.CamHeight / 2) - 200, 0);
				
				data = _backBtnTransOut.AddElement (EZAnimation.ANIM_TYPE.PunchScale);
				data.duration = 1.0f;
				data.vec = new Vector3 (0.5f, 0.5f, 0.5f);
				_backBtnTransOut.MainSubject = backButton.gameObject; 
				
				_arrowLeftTransIn = new EZTransition ("ArrowLeftTransIn");
				data = _arrowLeftTransIn.AddElement (EZAnimation.ANIM_TYPE.Translate);
				data.duration = 1.3f;
				data.easing = EZAnimation.EASING_TYPE.ExponentialOut;
				data.mode = EZAnimation.ANIM_MODE.FromTo;
				// The left arrow starts 200 units further along +x than its placed position and
				// slides back to it. For example, an arrow placed at x -400 goes from -200 to -400
				// over 1.3 s.
				data.vec = arrowLeft.gameObject.transform.localPosition;
				data.vec.x += 200;
				data.vec2 = arrowLeft.gameObject.transform.localPosition;
				_arrowLeftTransIn.MainSubject = arrowLeft.gameObject;

				_arrowRightTransIn = new EZTransition ("ArrowRightTransIn");
				// Copy takes over the left arrow's duration, easing and mode. Only the first
				// element's positions are replaced, mirrored as an offset of 200 in -x.
				_arrowRightTransIn.Copy (_arrowLeftTransIn);
				data = _arrowRightTransIn.animParams [0];
				data.vec = arrowRight.gameObject.transform.localPosition;
				data.vec.x -= 200;
				data.vec2 = arrowRight.gameObject.transform.localPosition;
				_arrowRightTransIn.MainSubject = arrowRight.gameObject;
				
				// The hide and show fades are shared by both arrows. HideArrow and ShowArrow set
				// MainSubject to the arrow in question before starting them, so the arrowLeft
				// target here is only a starting value.
				_arrowTransHide = new EZTransition ("ArrowTransHide");
				data = _arrowTransHide.AddElement (EZAnimation.ANIM_TYPE.FadeSprite);
				data.duration = 0.3f;
				data.mode = EZAnimation.ANIM_MODE.To;
				data.color = new Color (1, 1, 1, 0);
				_arrowTransHide.MainSubject = arrowLeft.gameObject;
				
				_arrowTransShow = new EZTransition ("ArrowTransShow");
				data = _arrowTransShow.AddElement (EZAnimation.ANIM_TYPE.FadeSprite);
				data.duration = 0.3f;
				data.mode = EZAnimation.ANIM_MODE.To;
				data.color = new Color (1, 1, 1, 1);
				_arrowTransShow.MainSubject = arrowLeft.gameObject;
				
				// The page title pops from 0.8 scale and fades in over 0.5 s each time UpdateIndex
				// switches the title text.
				_titleTransScaleIn = new EZTransition ("TransScaleIn");
				data = _titleTransScaleIn.AddElement (EZAnimation.ANIM_TYPE.Scale);
				data.mode = EZAnimation.ANIM_MODE.FromTo;
				data.duration = 0.5f;
				data.vec = new Vector3 (0.8f, 0.8f, 0.8f);
				data.vec2 = Vector3.one;
				data.easing = EZAnimation.EASING_TYPE.ExponentialOut;
				_titleTransScaleIn.MainSubject = TitleLabel.gameObject;
				
				_titleTransFadeIn = new EZTransition ("TransFadeIn");
				data = _titleTransFadeIn.AddElement (EZAnimation.ANIM_TYPE.FadeText);
				data.mode = EZAnimation.ANIM_MODE.FromTo;
				data.duration = 0.5f;
				data.color = new Color (0, 0, 0, 0);
				data.color2 = new Color (0, 0, 0, 1);
				data.easing = EZAnimation.EASING_TYPE.ExponentialOut;
				_titleTransFadeIn.MainSubject = TitleLabel.gameObject;
				
				// Every button, toggle and radio button under this object gets the shared pulse as
				// Data and a GUIMouseListener. AddComponent adds a fresh listener each time this
				// code runs.
				UIButton[] btns = GetComponentsInChildren<UIButton> ();
				for (int i = 0; i < btns.Length; i++) {
						btns [i].Data = _selectTrans;
						btns [i].gameObject.AddComponent<GUIMouseListener> ();
				}
				
				UIStateToggleBtn[] togBtns = GetComponentsInChildren<UIStateToggleBtn> ();
				for (int i = 0; i < togBtns.Length; i++) {
						togBtns [i].Data = _selectTrans;
						togBtns [i].gameObject.AddComponent<GUIMouseListener> ();
				}
				
				UIRadioBtn[] radioBtns = GetComponentsInChildren<UIRadioBtn> ();
				for (int i = 0; i < radioBtns.Length; i++) {
						radioBtns [i].Data = _selectTrans;
						radioBtns [i].gameObject.AddComponent<GUIMouseListener> ();
						
				}

				// OnResolutionChanged is subscribed only when the GUI camera carries an
				// AspectRatio component; otherwise resolution changes trigger no repositioning.
				AspectRatio aspect = guiCamera.GetComponent<AspectRatio> ();
				if (aspect != null) {
						aspect.Changed += new AspectRatio.ResolutionChanged (OnResolutionChanged);
				}

				// This puts the back button off screen so that _backBtnTransIn can slide it into
				// place.
				PositionElements ();
		}

		private void PositionElements ()
		{
				// Uses the same x as the transitions, with y 200 below the bottom edge; for
				// example, CamHeight 768 gives y -584.
				backButton.transform.position = new Vector3 (-(guiCam.CamWidth / 2) + 180, -(guiCam.CamHeight / 2) - 200, 0);
		}
		
		private void LateUpdate ()
		{
				// _updateCount starts at -2. The first LateUpdate raises it to -1 and does
				// nothing, the second raises it to 0 and runs the init and animations once, and
				// the third raises it to 1, after which this branch never runs again.
				if (_updateCount <= 0) {
						_updateCount++;
			
						if (_updateCount == 0) {
								// Init game options stuff
								InitGameOptions ();
								InitAudioOptions ();
								InitDisplayOptions ();
								InitDisplay2Options ();
								InitLanguageOptions ();

								// Run the animations
								StartTransitions ();
						}
				}
		}

		private void UpdateLanguage ()
		{
				// Titles is indexed by _currIndex, one entry per page, and the numbers index
				// LangUtil.phrases. Entries 1 and 2 share phrase 62, entry 4 keeps its inspector
				// value, and the array must hold at least 6 entries.
				Titles [0] = LangUtil.phrases [57];
				Titles [1] = LangUtil.phrases [62];
				Titles [2] = LangUtil.phrases [62];
				Titles [3] = LangUtil.phrases [72];
				// open feint...skipped because it isn't a spritetext
				Titles [5] = LangUtil.phrases [52];
		
				// Each label gets the current language's font and material before its text, so
				// glyphs render from the matching font.
				TitleLabel.SetFont (LanguageReferences.currFont, LanguageReferences.currMaterial);
				sfxTitleText.SetFont (LanguageReferences.currFont, LanguageReferences.currMaterial);
				musicTitleText.SetFont (LanguageReferences.currFont, LanguageReferences.currMaterial);
				thrustersTitleText.SetFont (LanguageReferences.currFont, LanguageReferences.currMaterial);
				thrustersDescText.SetFont (LanguageReferences.currFont, LanguageReferences.currMaterial);
		
				sfxTitleText.Text = LangUtil.phrases [59];
				musicTitleText.Text = LangUtil.phrases [58];
				thrustersTitleText.Text = LangUtil.phrases [60];
				thrustersDescText.Text = LangUtil.phrases [61];
		
				displayHQText.SetFont (LanguageReferences.currFont, LanguageReferences.currMaterial);
				displayLQText.SetFont (LanguageReferences.currFont, LanguageReferences.currMaterial);
				displayHUDTitleText.SetFont (LanguageReferences.currFont, LanguageReferences.currMaterial);
				displayHUDDescText.SetFont (LanguageReferences.currFont, LanguageReferences.currMaterial);
		
				displayHQText.Text = LangUtil.phrases [63];
				displayLQText.Text = LangUtil.phrases [65];
				displayHUDTitleText.Text = LangUtil.phrases [66];
				displayHUDDescText.Text = LangUtil.phrases [67];
		
				// The title of whichever page is showing is rewritten, so changing language from
				// the language page retitles it at once.
				TitleLabel.Text = Titles [_currIndex];
				backButton.spriteText.SetFont (LanguageReferences.currFont, LanguageReferences.currMaterial);
				backButton.Text = LangUtil.phrases [2];
		
				optionsOpenFeint.UpdateLanguage ();
				optionsOFGC.UpdateLanguage ();
		
				NotificationBar.Instance.UpdateLanguage ();
		
				// Rebuilt on every language change. Both widescreen entries use phrase 70 plus a
				// ratio suffix, and the order must stay 4:3, 16:9, 16:10 to match _aspectType and
				// GetAspectType.
				_aspectLabels = new string[] {LangUtil.phrases [69] + " (4:3)", LangUtil.phrases [70] + " (16:9)", LangUtil.phrases [70] + " (16:10)"};
				aspectBtn.spriteText.SetFont (LanguageReferences.currFont, LanguageReferences.currMaterial);
				// On the call from Start, _aspectType is still 0; InitDisplay2Options overwrites
				// the label later with the screen's real aspect.
				aspectBtn.spriteText.Text = _aspectLabels [_aspectType];
				windowedBtnLabel.SetFont (LanguageReferences.currFont, LanguageReferences.currMaterial);
				windowedBtnLabel.Text = LangUtil.phrases [68];
				applyBtn.spriteText.SetFont (LanguageReferences.currFont, LanguageReferences.currMaterial);
				applyBtn.spriteText.Text = LangUtil.phrases [71];
		}

		//
		// TRANSITIONS
		//
		private void StartTransitions ()
		{
				// Make all of the GUI elements visible once they're ready to be animated
				guiCam.ShowAll ();

				// Start all of the animations
				_panelsTransIn.Start ();
				_bgTransIn.Start ();
				// Input unblocks when the background's 1.0 s fade ends, even though the arrows'
				// 1.3 s slide may still be running at that point.
				_bgTransIn.AddTransitionEndDelegate (new EZTransition.OnTransitionEndDelegate (OnStartTransitionEnd));
				_titleTransIn.Start ();
				_backBtnTransIn.Start ();
				_arrowLeftTransIn.Start ();
				_arrowRightTransIn.Start ();
		}

		/// <summary>
		/// Removes itself after its first call so that it unblocks input only once per attachment.
		/// </summary>
		private void OnStartTransitionEnd (EZTransition trans)
		{
				// Remove the trans end delegate
				trans.RemoveTransitionEndDelegate (new EZTransition.OnTransitionEndDelegate (OnStartTransitionEnd));

				// Allow UI Input
				UIManager.instance.blockInput = false;
		}
	
		/// <summary>
		/// Input is blocked first, so every handler that checks blockInput ignores clicks during
		/// the exit. Update also ignores keys while _bgTransOut runs.
		/// </summary>
		private void StartExitTransitions ()
		{
				// Block UI Input
				UIManager.instance.blockInput = true;

				// Start all of the animations
				_panelsTransOut.Start ();
				// The end delegate is attached before the fade starts, so it is in place when the
				// 1.0 s background fade-out finishes.
				_bgTransOut.AddTransitionEndDelegate (new EZTransition.OnTransitionEndDelegate (OnExitTransitionEnd));
				_bgTransOut.Start ();
				_titleTransOut.Start ();
				_backBtnTransOut.Start ();
		}

		/// <summary>
		/// Runs when the background has faded out. It shows the loading screen with the localized
		/// label and then starts loading "MainMenu" asynchronously.
		/// </summary>
		private void OnExitTransitionEnd (EZTransition trans)
		{
				// Remove the trans end delegate
				trans.RemoveTransitionEndDelegate (new EZTransition.OnTransitionEndDelegate (OnExitTransitionEnd));
		
				// Load the new level
				Loading.SetLabelInstance (LangUtil.phrases [(int)LangID.LOADING]);
				Loading.ActivateInstance ();
				Application.LoadLevelAsync ("MainMenu");
		}

		/// <summary>
		/// controlIsEnabled serves as the visibility flag, so the fade runs only when the state
		/// actually changes; repeated calls on an already shown arrow do nothing.
		/// </summary>
		private void ShowArrow (UIButton arrow)
		{
				if (arrow.controlIsEnabled == false) {
						arrow.controlIsEnabled = true;
						_arrowTransShow.MainSubject = arrow.gameObject;
						_arrowTransShow.Start ();
				}
		}

		private void HideArrow (UIButton arrow)
		{
				if (arrow.controlIsEnabled == true) {
						arrow.controlIsEnabled = false;
						_arrowTransHide.MainSubject = arrow.gameObject;
						_arrowTransHide.Start ();
				}		
		}

		/// <summary>
		/// With optionsCount 4: index 0 hides left and shows right, index 3 shows left and hides
		/// right, and indexes 1 and 2 show both.
		/// </summary>
		private void UpdateIndex ()
		{
				// Update the arrows
				if (_currIndex == 0) {
						HideArrow (arrowLeft);
				} else {
						ShowArrow (arrowLeft);					
				}
		
				if (_currIndex >= optionsCount - 1) {
						HideArrow (arrowRight);
				} else {
						ShowArrow (arrowRight);					
				}
		
				// Update and animate the title if need be
				if (_titleSwitch) {
						TitleLabel.Text = Titles [_currIndex];		
						_titleTransScaleIn.Start ();
						_titleTransFadeIn.Start ();		
				}
		}

		/// <summary>
		/// Returns while input is blocked by the entry or exit. Otherwise it pulses the arrow,
		/// steps the index down and clamps it at 0, then asks panelManager to move back even when
		/// the index was clamped.
		/// </summary>
		private void OnLeftArrowClick ()
		{
				if (UIManager.instance.blockInput == true)
						return;
		
				_selectTrans.MainSubject = arrowLeft.gameObject;
				_selectTrans.Start ();
		
				_currIndex--;
				if (_currIndex < 0) {
						_currIndex = 0;
						_titleSwitch = false;
				} else {
						_titleSwitch = true;
				}
		
				UpdateIndex ();
				panelManager.MoveBack ();
		
				// Leaves input unblocked after every handled press.
				UIManager.instance.blockInput = false;
		}

		private void OnRightArrowClick ()
		{
				if (UIManager.instance.blockInput == true)
						return;
			
				_selectTrans.MainSubject = arrowRight.gameObject;
				_selectTrans.Start ();
		
				_currIndex++;
				// Clamp example: with optionsCount 4, index 3 becomes 4 and is set back to 3,
				// leaving _titleSwitch false.
				if (_currIndex > optionsCount - 1) {
						_currIndex = optionsCount - 1;
						_titleSwitch = false;
				} else {
						_titleSwitch = true;
				}
		
				UpdateIndex ();
				panelManager.MoveForward ();
		
				UIManager.instance.blockInput = false;
		}

		/// <summary>
		/// Polls the keyboard every frame. While the exit fade runs, Escape, Backspace and the
		/// arrow keys are ignored. Each sound plays only if uiMan is not blocking input, but the
		/// handler still runs its own blockInput check.
		/// </summary>
		private void Update ()
		{
				if (_bgTransOut.IsRunning ())
						return;

				// Escape and Backspace both start the exit sequence, the same as the menu button.
				if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Backspace)) {
						PlayMoveBackSound ();
						OnEscPressed ();
				}

				if (Input.GetKeyDown (KeyCode.LeftArrow)) {
						PlayMoveForwardFastSound ();
						OnLeftArrowClick ();
				}
		
				if (Input.GetKeyDown (KeyCode.RightArrow)) {
						PlayMoveForwardFastSound ();
						OnRightArrowClick ();
				}
		}
	
		/// <summary>
		/// Starts the exit unless input is blocked, which prevents a second exit from starting
		/// while one is running.
		/// </summary>
		private void OnMenuBtnClick ()
		{

				if (UIManager.instance.blockInput == true) {
						return;
				}

				StartExitTransitions ();
		}
	
		private void OnEscPressed ()
		{

				if (UIManager.instance.blockInput == true) {
						return;
				}

				StartExitTransitions ();
		}
	
		/// <summary>
		/// Pulses the clear button, then wipes level progress first and achievements second.
		/// </summary>
		private void OnClearDataBtnClick ()
		{
				if (UIManager.instance.blockInput == true)
						return;
			
				_selectTrans.MainSubject = clearDataButton.gameObject;
				_selectTrans.Start ();
			
				// Reset the leveldata
				UserData.Instance.ClearLevelData ();

				// Clear achievements
				UserData.Instance.ClearAchievements ();
		}

		/// <summary>
		/// Sets a score of 60 on every level of every campaign, then has UserData recompute which
		/// levels are unlocked from those scores.
		/// </summary>
		private void OnUnlockLevelsBtnClick ()
		{
				if (UIManager.instance.blockInput == true)
						return;

				// Assigns a score to each level to unlock all
				for (int index = 0; index < LevelManifestManager.Instance.NumCampaigns(); index++) {
						CampaignData campaign = LevelManifestManager.Instance.GetCampaign (index);
						for (int level = 0; level < campaign.levels.Count; level++) {
								LevelData data = campaign.levels [level];
								data.userDataLevel.SetScore (60.0f, false);
						}
				}

				UserData.Instance.CalculateUnlockedLevels ();
		}
	
		/// <summary>
		/// Flips the stored OPTION_INVERTED flag; InitGameOptions reads it back as toggle state 0
		/// for true and 1 for false.
		/// </summary>
		private void OnInvertThrustersChecked ()
		{
				if (UIManager.instance.blockInput == true)
						return;
			
				_selectTrans.MainSubject = thrustersBox.gameObject.GetComponentInChildren<UIStateToggleBtn> ().gameObject;
				_selectTrans.Start ();
			
				ToggleOption ("OPTION_INVERTED");
		}
	
		/// <summary>
		/// Flips the stored music flag and applies it to AudioManager at once, so the change is
		/// heard without reloading.
		/// </summary>
		private void OnEnableMusicChecked ()
		{
				if (UIManager.instance.blockInput == true)
						return;
			
				_selectTrans.MainSubject = musicBox.gameObject.GetComponentInChildren<UIStateToggleBtn> ().gameObject;
				_selectTrans.Start ();
			
				if (UserData.Instance.GetBoolOption ("OPTION_MUSIC")) {
						AudioManager.Instance.musicEnabled = false;
						UserData.Instance.SetBoolOption ("OPTION_MUSIC", false);
				} else {
						AudioManager.Instance.musicEnabled = true;
						UserData.Instance.SetBoolOption ("OPTION_MUSIC", true);
				}
		}
		
		private void OnEnableSoundEffectsChecked ()
		{
				if (UIManager.instance.blockInput == true)
						return;
				
				_selectTrans.MainSubject = soundFxBox.gameObject.GetComponentInChildren<UIStateToggleBtn> ().gameObject;
				_selectTrans.Start ();

				if (UserData.Instance.GetBoolOption ("OPTION_SOUNDFX")) {
						AudioManager.Instance.sfxEnabled = false;
						UserData.Instance.SetBoolOption ("OPTION_SOUNDFX", false);
				} else {
						AudioManager.Instance.sfxEnabled = true;
						UserData.Instance.SetBoolOption ("OPTION_SOUNDFX", true);
				}
		}
	
		/// <summary>
		/// Quality 1 means Simple; InitDisplayOptions selects the LQ radio button only for this
		/// stored value.
		/// </summary>
		private void OnLowQualityBtnClick ()
		{
				QualitySettings.currentLevel = QualityLevel.Simple;
				UserData.Instance.SetIntOption ("DISPLAY_QUALITY", 1);
			
				_selectTrans.MainSubject = btnDisplayLQ.gameObject;
				_selectTrans.Start ();
		}
	
		/// <summary>
		/// Quality 2 means Beautiful, which is also the value InitDisplayOptions falls back to for
		/// out-of-range stored numbers.
		/// </summary>
		private void OnHighQualityBtnClick ()
		{
				QualitySettings.currentLevel = QualityLevel.Beautiful;
				UserData.Instance.SetIntOption ("DISPLAY_QUALITY", 2);
			
				_selectTrans.MainSubject = btnDisplayHQ.gameObject;
				_selectTrans.Start ();
		}

		private void OnPositionHUDBtnClick ()
		{
				// State 0 means HUD on top; InitDisplayOptions uses the same mapping when it sets
				// the button from the stored flag.
				if (displayHUDBtn.StateNum == 0) // Game on top
						UserData.Instance.SetBoolOption ("HUD_ON_TOP", true);
				else
						UserData.Instance.SetBoolOption ("HUD_ON_TOP", false);
			
				_selectTrans.MainSubject = displayHUDBtn.gameObject;
				_selectTrans.Start ();
		}

		/// <summary>
		/// An empty string means no language button is active, so nothing changes. Otherwise the
		/// choice is saved, read back into LangUtil.currentLang, and every label is rebuilt by
		/// UpdateLanguage.
		/// </summary>
		private void OnLanguageBtnClick ()
		{
				string lang = langController.GetActiveLanguage ();
				if (lang != string.Empty) {
						UserData.Instance.SetStringOption ("LANGUAGE", lang);
						LangUtil.currentLang = UserData.Instance.GetStringOption ("LANGUAGE");
						UpdateLanguage ();
			
						_selectTrans.MainSubject = langController.GetButtonFromKey (lang).gameObject;
						_selectTrans.Start ();
				}
		}

		/// <summary>
		/// windowedBtn state 1 means fullscreen, matching InitDisplay2Options. SetResolution is
		/// called only when the chosen size or the fullscreen flag differs from the current one.
		/// Outside the editor, the choice is also written to PlayerPrefs.
		/// </summary>
		private void OnDisplayApplyClick ()
		{
				Resolution res = GetCurrentResolution ();
				Resolution currCont = Screen.currentResolution;
		
				if (res.width != currCont.width || res.height != currCont.height ||
			Screen.fullScreen != (windowedBtn.StateNum == 1)) {
					
						Screen.SetResolution (res.width, res.height, (windowedBtn.StateNum == 1));
			
						if (!Application.isEditor) {
								PlayerPrefs.SetInt ("JALVANO_MELMELIN_FULLSCREEN", (windowedBtn.StateNum == 1) ? 1 : 0);
								PlayerPrefs.SetInt ("JALVANO_MELMELIN_WIDTH", res.width);
								PlayerPrefs.SetInt ("JALVANO_MELMELIN_HEIGHT", res.height);
						}
				}
		}
	
		/// <summary>
		/// Cycles through the current aspect's list with wrap-around; for example, in a 3-entry
		/// list index 2 becomes 3 and wraps to 0.
		/// </summary>
		private void OnResolutionBtnClick ()
		{
				switch (_aspectType) {
				case 0:
						_normalIndex++;
						if (_normalIndex == _normalResolutions.Length) {
								_normalIndex = 0;
						}
						resolutionBtn.Text = string.Empty + _normalResolutions [_normalIndex].width + "x" + _normalResolutions [_normalIndex].height;
						break;
				case 1:
						_widescreen1Index++;
						if (_widescreen1Index == _widescreen1Resolutions.Length) {
								_widescreen1Index = 0;
						}
						resolutionBtn.Text = string.Empty + _widescreen1Resolutions [_widescreen1Index].width + "x" + _widescreen1Resolutions [_widescreen1Index].height;
						break;
				case 2:
						_widescreen2Index++;
						if (_widescreen2Index == _widescreen2Resolutions.Length) {
								_widescreen2Index = 0;
						}
						resolutionBtn.Text = string.Empty + _widescreen2Resolutions [_widescreen2Index].width + "x" + _widescreen2Resolutions [_widescreen2Index].height;
						break;
				}
		}
		
		/// <summary>
		/// Passes the selected size on, so that the next aspect can preselect the entry closest in
		/// width.
		/// </summary>
		private void OnAspectBtnClick ()
		{
				Resolution res = GetCurrentResolution ();
				GotoNextAspect (_aspectType, res.width, res.height);
		}

		/// <summary>
		/// Steps through the aspects, skipping any with no resolutions, and stops when the next
		/// step would return to origAspect. For example, starting at 0 with only the 4:3 list
		/// filled: 1 is empty, 2 is empty, and the next aspect is 0, so _aspectType is restored to
		/// 0 and the labels stay unchanged.
		/// </summary>
		private void GotoNextAspect (int origAspect, int currentWidth, int currentHeight)
		{
				Debug.Log ("checking for next aspect " + _aspectType);
				if (GetNextAspect (_aspectType) == origAspect) {
						Debug.Log ("bailing out");
						// if we've gone all the way around and nothing has been changing, bail out
						_aspectType = origAspect;
						return;
				}
				_aspectType = GetNextAspect (_aspectType);
				Debug.Log ("doing next aspect " + _aspectType);

				// An aspect only counts as selectable if InitDisplay2Options found at least one
				// resolution for it.
				bool selectionHasResolutions = false;
				switch (_aspectType) {
				case 0:
						selectionHasResolutions = _normalResolutions.Length > 0;
						break;
				case 1:
						selectionHasResolutions = _widescreen1Resolutions.Length > 0;
						break;
				case 2:
						selectionHasResolutions = _widescreen2Resolutions.Length > 0;
						break;
				}
				if (!selectionHasResolutions) {
						Debug.Log ("no resolutions, getting next aspect");
						GotoNextAspect (origAspect, currentWidth, currentHeight);
				} else {
						Debug.Log ("setting aspect label");
						aspectBtn.Text = _aspectLabels [_aspectType];

						switch (_aspectType) {
						case 0:
								// An index of -1 means this aspect has not been visited yet. The
								// closest width is picked once, and later visits keep the last
								// selection.
								if (_normalIndex == -1) {
										_normalIndex = GetNearestResolutionIndex (_aspectType, currentWidth, currentHeight);
								}
								resolutionBtn.Text = string.Empty + _normalResolutions [_normalIndex].width + "x" + _normalResolutions [_normalIndex].height;
								break;
						case 1:
								if (_widescreen1Index == -1) {
										_widescreen1Index = GetNearestResolutionIndex (_aspectType, currentWidth, currentHeight);
								}
								resolutionBtn.Text = string.Empty + _widescreen1Resolutions [_widescreen1Index].width + "x" + _widescreen1Resolutions [_widescreen1Index].height;
								break;
						case 2:
								if (_widescreen2Index == -1) {
										_widescreen2Index = GetNearestResolutionIndex (_aspectType, currentWidth, currentHeight);
								}
								resolutionBtn.Text = string.Empty + _widescreen2Resolutions [_widescreen2Index].width + "x" + _widescreen2Resolutions [_widescreen2Index].height;
								break;
						}
				}
		}

		/// <summary>
		/// Wraps from 2 back to 0, giving the cycle 0, 1, 2, 0.
		/// </summary>
		private int GetNextAspect (int aspectType)
		{
				int newAspect = aspectType + 1;
				if (newAspect == 3) {
						newAspect = 0;
				}
				return newAspect;
		}
		
		/// <summary>
		/// Returns the entry selected for the current aspect. Any aspect value outside 0 to 2
		/// yields 640x480.
		/// </summary>
		private Resolution GetCurrentResolution ()
		{
				switch (_aspectType) {
				case 0:
						return _normalResolutions [_normalIndex];
				case 1:
						return _widescreen1Resolutions [_widescreen1Index];
				case 2:
						return _widescreen2Resolutions [_widescreen2Index];
				default:
						return new Resolution () {
								width = 640,
								height = 480};
				}
		}
		
		/// <summary>
		/// Matches on width only, and the strict &lt; keeps the earliest entry on ties. For
		/// example, widths 1280, 1366 and 1920 with target 1440 give index 1 (74 apart). An empty
		/// list returns 0.
		/// </summary>
		private int GetNearestResolutionIndex (int aspectType, int width, int height)
		{
				int index = 0;
			
				switch (aspectType) {
				case 0:
						for (int i = 0; i < _normalResolutions.Length; ++i) {
								Resolution res = _normalResolutions [i];
								if (Mathf.Abs (res.width - width) < Mathf.Abs (_normalResolutions [index].width - width)) {
										index = i;
								}
						}
						break;
				case 1:
						for (int i = 0; i < _widescreen1Resolutions.Length; ++i) {
								Resolution res = _widescreen1Resolutions [i];
								if (Mathf.Abs (res.width - width) < Mathf.Abs (_widescreen1Resolutions [index].width - width)) {
										index = i;
								}
						}
						break;
				case 2:
						for (int i = 0; i < _widescreen2Resolutions.Length; ++i) {
								Resolution res = _widescreen2Resolutions [i];
								if (Mathf.Abs (res.width - width) < Mathf.Abs (_widescreen2Resolutions [index].width - width)) {
										index = i;
								}
						}
						break;
				}
			
				return index;
		}
		
		/// <summary>
		/// Integer division gives some tolerance. 1024x768 gives 256 and 256, so 4:3. 1366x768
		/// fails 4:3 (341 vs 256) but gives 85 and 85, so 16:9. 1280x800 gives 80 and 80 on the
		/// 16:10 check. 1280x1024 matches none and returns -1.
		/// </summary>
		private int GetAspectType (int width, int height)
		{
				int ratioX = width / 4;
				int ratioY = height / 3;

				if (ratioX == ratioY) {
						return 0;
				}

				// 16:9
				ratioX = width / 16;
				ratioY = height / 9;
		
				if (ratioX == ratioY) {
						return 1;
				}
		
				// 16:10
				ratioX = width / 16;
				ratioY = height / 10;
		
				if (ratioX == ratioY) {
						return 2;
				}
		
				return -1;
		}
		
		/// <summary>
		/// A stored true maps to toggle state 0 and false to state 1.
		/// </summary>
		private void InitGameOptions ()
		{
				UIStateToggleBtn invertBtn = thrustersBox.GetComponentInChildren<UIStateToggleBtn> ();
				int isInverted = UserData.Instance.GetBoolOption ("OPTION_INVERTED") ? 0 : 1;
				invertBtn.SetToggleState (isInverted);
		}
	
		private void InitAudioOptions ()
		{
				UIStateToggleBtn musicToggle = musicBox.GetComponentInChildren<UIStateToggleBtn> ();
				int musicEnabled = UserData.Instance.GetBoolOption ("OPTION_MUSIC") ? 0 : 1;
				musicToggle.SetToggleState (musicEnabled);
			
				UIStateToggleBtn soundFxToggle = soundFxBox.GetComponentInChildren<UIStateToggleBtn> ();
				int soundFxEnabled = UserData.Instance.GetBoolOption ("OPTION_SOUNDFX") ? 0 : 1;
				soundFxToggle.SetToggleState (soundFxEnabled);
		}

		/// <summary>
		/// Both quality buttons join the same radio group, so selecting one clears the other.
		/// </summary>
		private void InitDisplayOptions ()
		{
				btnDisplayLQ.SetGroup (displayGroupController);
				btnDisplayHQ.SetGroup (displayGroupController);
		
				// Graphics quality
				int quality = UserData.Instance.GetIntOption ("DISPLAY_QUALITY");
				// Only 1 (Simple) and 2 count as valid stored values. Anything else is reset to 2
				// with Beautiful quality, which still selects the HQ button.
				if (quality < 1 || quality > 2) {
						quality = 2;
						UserData.Instance.SetIntOption ("DISPLAY_QUALITY", 2);
						QualitySettings.currentLevel = QualityLevel.Beautiful;
				}
				if (quality == 1) {
						btnDisplayLQ.Value = true;
				} else {
						btnDisplayHQ.Value = true;
				}
			
				// HUD Position
				bool hudOnTop = UserData.Instance.GetBoolOption ("HUD_ON_TOP");
				// true maps to state 0, the same mapping OnPositionHUDBtnClick reads back.
				if (hudOnTop) {
						displayHUDBtn.SetToggleState (0);
				} else {
						displayHUDBtn.SetToggleState (1);
				}
		}

		private void InitDisplay2Options ()
		{
				// State 1 marks fullscreen; OnDisplayApplyClick treats it the same way.
				windowedBtn.SetToggleState (Screen.fullScreen ? 1 : 0);
		
				int screenAspectType = GetAspectType (Screen.width, Screen.height);
				Debug.Log (string.Empty + screenAspectType + " " + Screen.width + "x" + Screen.height);
		
				// The first pass counts each aspect so the arrays can be sized exactly, and the
				// second pass fills them in. Resolutions whose aspect is -1 fall through both
				// switches and are dropped.
				Resolution[] resolutions = Screen.resolutions;
				int[] resAspects = new int[resolutions.Length];
				int normalCount = 0, ws1Count = 0, ws2Count = 0;
				for (int i = 0; i < resolutions.Length; ++i) {
						resAspects [i] = GetAspectType (resolutions [i].width, resolutions [i].height);
						switch (resAspects [i]) {
						case 0:
								normalCount++;
								break;
						case 1:
								ws1Count++;
								break;
						case 2:
								ws2Count++;
								break;
						}
				}
		
				_normalResolutions = new Resolution[normalCount];
				_widescreen1Resolutions = new Resolution[ws1Count];
				_widescreen2Resolutions = new Resolution[ws2Count];
				int nrmIndex = 0, ws1Index = 0, ws2Index = 0;
				for (int i = 0; i < resolutions.Length; ++i) {
						switch (resAspects [i]) {
						case 0:
								_normalResolutions [nrmIndex++] = resolutions [i];
								Debug.Log ("Normal " + resolutions [i].width + "x" + resolutions [i].height);
								break;
						case 1:
								_widescreen1Resolutions [ws1Index++] = resolutions [i];
								Debug.Log ("16:9 " + resolutions [i].width + "x" + resolutions [i].height);
								break;
						case 2:
								_widescreen2Resolutions [ws2Index++] = resolutions [i];
								Debug.Log ("16:10 " + resolutions [i].width + "x" + resolutions [i].height);
								break;
						}
				}
		
				// Prefers the screen's own aspect when it has any resolutions, and otherwise falls
				// back to 4:3. Only the chosen aspect's index is set here; the others stay -1
				// until GotoNextAspect visits them.
				if (screenAspectType == 1 && ws1Count > 0) {
						_aspectType = 1;
						_widescreen1Index = GetNearestResolutionIndex (1, Screen.width, Screen.height);
						aspectBtn.Text = _aspectLabels [_aspectType];
						resolutionBtn.Text = string.Empty + _widescreen1Resolutions [_widescreen1Index].width + "x" + _widescreen1Resolutions [_widescreen1Index].height;
				} else if (screenAspectType == 2 && ws2Count > 0) {
						_aspectType = 2;
						_widescreen2Index = GetNearestResolutionIndex (2, Screen.width, Screen.height);
						aspectBtn.Text = _aspectLabels [_aspectType];
						resolutionBtn.Text = string.Empty + _widescreen2Resolutions [_widescreen2Index].width + "x" + _widescreen2Resolutions [_widescreen2Index].height;
				} else if (normalCount > 0) {
						_aspectType = 0;
						_normalIndex = GetNearestResolutionIndex (0, Screen.width, Screen.height);
						aspectBtn.Text = _aspectLabels [_aspectType];
						resolutionBtn.Text = string.Empty + _normalResolutions [_normalIndex].width + "x" + _normalResolutions [_normalIndex].height;	
				} else {
						Debug.LogError ("No resolutions at all?");
				}
		}

		private void InitLanguageOptions ()
		{
				langController.AssignKeysToBtns ();
		
				string lang = UserData.Instance.GetStringOption ("LANGUAGE");
		
				// An empty stored language defaults to "en" and is saved, so later reads return
				// it.
				if (lang == string.Empty) {
						lang = "en";
						UserData.Instance.SetStringOption ("LANGUAGE", lang);
				}

				// If no radio button matches the stored key, nothing is preselected.
				UIRadioBtn button = langController.GetButtonFromKey (lang);
				if (button != null) {
						button.Value = true;
						button.defaultValue = true;
				}
		}

		/// <summary>
		/// Reads the stored bool and writes back its opposite.
		/// </summary>
		private void ToggleOption (string option)
		{
				if (UserData.Instance.GetBoolOption (option)) {
						UserData.Instance.SetBoolOption (option, false);
				} else {
						UserData.Instance.SetBoolOption (option, true);
				}
		}

		/// <summary>
		/// Defers repositioning to the coroutine, so the new positions are computed a frame later.
		/// </summary>
		private void OnResolutionChanged (AspectRatio sender)
		{
				// UGH, magic math, positions buttons that dynamically change size because they are text buttons
				StartCoroutine ("DoDelayedReposition");
		}

		private IEnumerator DoDelayedReposition ()
		{
				// Waits one frame before reading CamWidth and CamHeight.
				yield return null;
		
				// Puts the back button where _backBtnTransIn ends, 100 above the bottom edge,
				// instead of the off-screen start used by PositionElements.
				backButton.transform.position = new Vector3 (-(guiCam.CamWidth / 2) + 180, -(guiCam.CamHeight / 2) + 100, 0);

				// Update this guy's position otherwise his buttons don't work after resolution change
				if (NotificationBar.Instance != null) {
						// The notification bar is centered on the new bottom edge at z -400.
						NotificationBar.Instance.gameObject.transform.position = new Vector3 (0, -guiCam.CamHeight / 2, -400);
				}
		}

		/// <summary>
		/// The AudioSource is looked up by path on first use and cached for later calls.
		/// </summary>
		private void PlayMoveBackSound ()
		{
				if (!uiMan.blockInput) {			
						if (_moveBackSound == null) {
								_moveBackSound = GameObject.Find ("AudioSources/MoveBack").GetComponent<AudioSource> ();
						}
						_moveBackSound.Play ();
				}
		}

		private void PlayMoveForwardFastSound ()
		{
				if (!uiMan.blockInput) {		
						if (_moveForwardFastSound == null) {
								_moveForwardFastSound = GameObject.Find ("AudioSources/MoveForwardFast").GetComponent<AudioSource> ();
						}
						_moveForwardFastSound.Play ();
				}
		}

		// Game Objects from the inspector
		public SimpleSprite background;
		public GameObject title;
		public SpriteText TitleLabel;
		/// <summary>
		/// One title per page, indexed by _currIndex and rewritten by UpdateLanguage.
		/// </summary>
		public string[] Titles;
		public UIManager uiMan;
		public UIPanelManager panelManager;
		public GameObject panelManagerParent;
		public GUICamera guiCamera;
		public UIButton arrowLeft;
		public UIButton arrowRight;
		public UIButton backButton;
		public UIButton clearDataButton;
		public GameObject thrustersBox;
		public GameObject musicBox;
		public GameObject soundFxBox;
		public SpriteText sfxTitleText;
		public SpriteText musicTitleText;
		public SpriteText thrustersTitleText;
		public SpriteText thrustersDescText;
		public UIRadioBtn btnDisplayLQ;
		public UIRadioBtn btnDisplayHQ;
		public GameObject displayGroupController;
		public SpriteText displayHQText;
		public SpriteText displayLQText;
		public SpriteText displayHUDTitleText;
		public SpriteText displayHUDDescText;
		public UIStateToggleBtn displayHUDBtn;
		public UIStateToggleBtn windowedBtn;
		public SpriteText windowedBtnLabel;
		public UIButton applyBtn;
		public UIButton aspectBtn;
		public UIButton resolutionBtn;
		/// <summary>
		/// Filled by InitDisplay2Options from Screen.resolutions, one array per aspect, in
		/// Screen.resolutions order.
		/// </summary>
		private Resolution[] _normalResolutions;
		private Resolution[] _widescreen1Resolutions;
		private Resolution[] _widescreen2Resolutions;
		/// <summary>
		/// -1 means no entry has been picked for that aspect yet; see GotoNextAspect.
		/// </summary>
		private int _normalIndex = -1;
		private int _widescreen1Index = -1;
		private int _widescreen2Index = -1;
		/// <summary>
		/// 0 is 4:3, 1 is 16:9 and 2 is 16:10; this value indexes both _aspectLabels and the
		/// matching resolution list.
		/// </summary>
		private int _aspectType;
		/// <summary>
		/// English defaults that UpdateLanguage replaces with localized labels in Start.
		/// </summary>
		private string[] _aspectLabels = new string[] { "Normal (4:3)", "Widescreen (16:9)", "Widescreen (16:10)" };
		public OptionsLangauge langController;
		public UIPanel panelOpenFeint;
		public UIPanel panelOFGC;
		public UIPanel panelDeveloper;
		public OptionsOpenFeint optionsOpenFeint;
		public OptionsOFGC optionsOFGC;
		/// <summary>
		/// Counts up from -2 in LateUpdate so that the option init and entry animations run exactly
		/// once, on the second LateUpdate.
		/// </summary>
		private int _updateCount = -2;
	
		// Transition objects
		private EZTransition _panelsTransIn;
		private EZTransition _bgTransIn;
		private EZTransition _titleTransIn;
		private EZTransition _backBtnTransIn;
		private EZTransition _arrowLeftTransIn;
		private EZTransition _arrowRightTransIn;
	
		private EZTransition _titleTransScaleIn;
		private EZTransition _titleTransFadeIn;
	
		private EZTransition _arrowTransSelect;
		private EZTransition _arrowTransHide;
		private EZTransition _arrowTransShow;
	
		private EZTransition _panelsTransOut;
		private EZTransition _bgTransOut;
		private EZTransition _titleTransOut;
		private EZTransition _backBtnTransOut;
	
		private EZTransition _selectTrans;
	
		/// <summary>
		/// Current page, kept between 0 and optionsCount - 1 by the arrow handlers.
		/// </summary>
		private int _currIndex;
		public int optionsCount;
		/// <summary>
		/// Cleared when an arrow press is clamped, so UpdateIndex skips re-animating the title.
		/// </summary>
		private bool _titleSwitch = true;
		public bool arrowLeftVisible = false;
		public bool arrowRightVisible = true;
		public GUICamera guiCam;

		// Sound Effects
		private AudioSource _moveBackSound = null;
		private AudioSource _moveForwardFastSound = null;
}
