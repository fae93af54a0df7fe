/*
 * Builds shared AnimParams presets for common UI animations: a punch scale, fades of text and
 * sprites to clear or from clear to white, and a scale down to three-quarter size and back up to
 * full size. Each getter creates its object on first access and returns that same instance
 * afterward, so a caller that changes a field changes it for every later user.
 */
using UnityEngine;

public class EZAnimationTools {
	/// <summary>
	/// 0.75 on each axis; both quarter presets share this value.
	/// </summary>
	static Vector3 QUARTER_SCALE = new Vector3(0.75f,0.75f,0.75f);

	static AnimParams _punchScaleButtonSelect = null;
	public static AnimParams punchScaleButtonSelect {
		get {
			if(_punchScaleButtonSelect == null) {
				// Only duration and vec are set; mode and easing keep their AnimParams defaults.
				_punchScaleButtonSelect = new AnimParams(null);
				_punchScaleButtonSelect.duration = 1;
				_punchScaleButtonSelect.vec = new Vector3(0.5f,0.5f,0.5f);
			}
			return _punchScaleButtonSelect;
		}
	}

	static AnimParams _fadeTextToClear = null;
	public static AnimParams fadeTextToClear {
		get {
			if(_fadeTextToClear == null) {
				_fadeTextToClear = new AnimParams(null);
				_fadeTextToClear.duration = .5f;
				// To mode animates from the current color to clear.
				_fadeTextToClear.mode = EZAnimation.ANIM_MODE.To;
				_fadeTextToClear.easing = EZAnimation.EASING_TYPE.ExponentialOut;
				_fadeTextToClear.color = Color.clear;
			}
			return _fadeTextToClear;
		}
	}
	
	static AnimParams _fadeTextToWhite = null;
	public static AnimParams fadeTextToWhite {
		get {
			if(_fadeTextToWhite == null) {
				_fadeTextToWhite = new AnimParams(null);
				_fadeTextToWhite.duration = .5f;
				// FromTo starts at color, which is clear, and ends at color2, which is white.
				_fadeTextToWhite.mode = EZAnimation.ANIM_MODE.FromTo;
				_fadeTextToWhite.easing = EZAnimation.EASING_TYPE.ExponentialOut;
				_fadeTextToWhite.color = Color.clear;
				_fadeTextToWhite.color2 = Color.white;
			}
			return _fadeTextToWhite;
		}
	}
	
	static AnimParams _fadeSpriteToClear = null;
	public static AnimParams fadeSpriteToClear {
		get {
			if(_fadeSpriteToClear == null) {
				_fadeSpriteToClear = new AnimParams(null);
				_fadeSpriteToClear.duration = .5f;
				_fadeSpriteToClear.mode = EZAnimation.ANIM_MODE.To;
				_fadeSpriteToClear.easing = EZAnimation.EASING_TYPE.ExponentialOut;
				_fadeSpriteToClear.color = Color.clear;
			}
			return _fadeSpriteToClear;
		}
	}
	
	static AnimParams _fadeSpriteToWhite = null;
	public static AnimParams fadeSpriteToWhite {
		get {
			if(_fadeSpriteToWhite == null) {
				_fadeSpriteToWhite = new AnimParams(null);
				// The sprite fade-in lasts one second, where the text fade-in lasts half a second.
				_fadeSpriteToWhite.duration = 1;
				_fadeSpriteToWhite.mode = EZAnimation.ANIM_MODE.FromTo;
				_fadeSpriteToWhite.easing = EZAnimation.EASING_TYPE.ExponentialOut;
				_fadeSpriteToWhite.color = Color.clear;
				_fadeSpriteToWhite.color2 = Color.white;
			}
			return _fadeSpriteToWhite;
		}
	}

	static AnimParams _scaleOutQuarter = null;
	public static AnimParams scaleOutQuarter {
		get {
			if(_scaleOutQuarter == null) {
				_scaleOutQuarter = new AnimParams(null);
				_scaleOutQuarter.duration = .5f;
				// Scales from the current size down to 0.75.
				_scaleOutQuarter.mode = EZAnimation.ANIM_MODE.To;
				_scaleOutQuarter.easing = EZAnimation.EASING_TYPE.ExponentialOut;
				_scaleOutQuarter.vec = QUARTER_SCALE;
			}
			return _scaleOutQuarter;
		}
	}

	static AnimParams _scaleInQuarter= null;
	public static AnimParams scaleInQuarter {
		get {
			if(_scaleInQuarter == null) {
				_scaleInQuarter = new AnimParams(null);
				_scaleInQuarter.duration = .5f;
				// Scales from 0.75 back up to Vector3.one.
				_scaleInQuarter.mode = EZAnimation.ANIM_MODE.FromTo;
				_scaleInQuarter.easing = EZAnimation.EASING_TYPE.ExponentialOut;
				_scaleInQuarter.vec = QUARTER_SCALE;
				_scaleInQuarter.vec2 = Vector3.one;
			}
			return _scaleInQuarter;
		}
	}
}
