// Stand-in for the EZ GUI package's transitions: a transition lasts its longest element in frame time, then leaves its subject at the end position or scale and calls its end delegates.
using UnityEngine;
using System.Collections.Generic;

public static class EZAnimation
{
	public enum ANIM_TYPE { Translate, Scale, PunchScale, Rotate, FadeSprite, FadeText, FadeMaterial }
	public enum EASING_TYPE { Linear, QuadraticIn, QuadraticOut, ExponentialIn, ExponentialOut, ExponentialInOut, BackOut, BounceOut }
	public enum ANIM_MODE { To, From, FromTo, By }
}

public class AnimParams
{
	public float delay;
	public float duration;
	public EZAnimation.EASING_TYPE easing;
	public EZAnimation.ANIM_MODE mode;
	public Vector3 vec;
	public Vector3 vec2;
	public Color color;
	public Color color2;

	public AnimParams(EZTransition owner) {
	}

	public void Copy(AnimParams src) {
		delay = src.delay;
		duration = src.duration;
		easing = src.easing;
		mode = src.mode;
		vec = src.vec;
		vec2 = src.vec2;
		color = src.color;
		color2 = src.color2;
	}
}

public class EZTransitionList
{
	public EZTransition[] list = new EZTransition[3];

	public EZTransitionList(Component owner) {
		for (int i = 0; i < list.Length; i++) {
			list[i] = new EZTransition(string.Empty);
			list[i].owner = owner;
		}
	}
}

public class EZTransition
{
	public delegate void OnTransitionEndDelegate(EZTransition transition);

	public string name;
	public GameObject MainSubject;
	public List<AnimParams> animParams = new List<AnimParams>();
	public List<GameObject> subSubjects = new List<GameObject>();
	internal Component owner;

	List<EZAnimation.ANIM_TYPE> types = new List<EZAnimation.ANIM_TYPE>();
	OnTransitionEndDelegate onEnd;
	float startTime;
	bool running;

	public EZTransition(string name) {
		this.name = name;
	}

	public AnimParams AddElement(EZAnimation.ANIM_TYPE type) {
		AnimParams element = new AnimParams(this);
		types.Add(type);
		animParams.Add(element);
		return element;
	}

	public void Copy(EZTransition source) {
		types.Clear();
		animParams.Clear();
		for (int i = 0; i < source.animParams.Count; i++)
			AddElement(source.types[i]).Copy(source.animParams[i]);
	}

	public void AddSubSubject(GameObject subject) {
		subSubjects.Add(subject);
	}

	public void AddTransitionEndDelegate(OnTransitionEndDelegate del) {
		onEnd += del;
	}

	public void RemoveTransitionEndDelegate(OnTransitionEndDelegate del) {
		onEnd -= del;
	}

	public void Start() {
		if (MainSubject == null && owner != null)
			MainSubject = owner.gameObject;
		startTime = Time.time;
		running = true;
		EZAnimator.Add(this);
	}

	public bool IsRunning() {
		return running;
	}

	public void StopSafe() {
		if (running)
			End();
	}

	internal void Tick() {
		float length = 0;
		foreach (AnimParams p in animParams)
			length = Mathf.Max(length, p.delay + p.duration);
		if (running && Time.time - startTime >= length)
			End();
	}

	/// <summary>
	/// In this stub nothing moves while a transition runs. When its time is up, the subject jumps
	/// to the end position or scale, and fade, rotate and punch elements have no effect. The EZ GUI
	/// package instead animates each element over its duration with its easing.
	/// </summary>
	void End() {
		running = false;
		for (int i = 0; i < types.Count && MainSubject != null; i++) {
			AnimParams p = animParams[i];
			if (p.mode != EZAnimation.ANIM_MODE.To && p.mode != EZAnimation.ANIM_MODE.FromTo)
				continue;
			Vector3 end = p.mode == EZAnimation.ANIM_MODE.FromTo ? p.vec2 : p.vec;
			if (types[i] == EZAnimation.ANIM_TYPE.Translate)
				MainSubject.transform.localPosition = end;
			else if (types[i] == EZAnimation.ANIM_TYPE.Scale)
				MainSubject.transform.localScale = end;
		}
		if (onEnd != null)
			onEnd(this);
	}
}

class EZAnimator : MonoBehaviour
{
	static EZAnimator instance;
	List<EZTransition> transitions = new List<EZTransition>();

	internal static void Add (EZTransition transition)
	{
		if (instance == null) {
			GameObject go = new GameObject("EZAnimator");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<EZAnimator>();
		}
		if (!instance.transitions.Contains(transition))
			instance.transitions.Add(transition);
	}

	void Update ()
	{
		foreach (EZTransition transition in transitions.ToArray())
			transition.Tick();
		transitions.RemoveAll(t => !t.IsRunning());
	}
}
