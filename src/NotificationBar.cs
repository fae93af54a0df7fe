/*
 * A persistent single bar that shows queued title and body pairs one at a time. Each notice stays
 * up for showTime seconds before the next one is dequeued.
 */
using UnityEngine;
using System.Collections.Generic;

public class NotificationBar : MonoBehaviour
{
	public SpriteText titleText;
	public SpriteText bodyText;
	public float showTime = 3f;

	private static NotificationBar _inst = null;
	private Queue<string[]> _notices = new Queue<string[]> ();
	private float _timer = 0f;

	public static NotificationBar Instance {
		get {
			return _inst;
		}
	}

	void Awake ()
	{
		if (_inst != null && _inst != this) {
			Destroy (gameObject);
			return;
		}
		_inst = this;
		DontDestroyOnLoad (gameObject);
	}

	public void AddNotification (NotificationType type, string title, string text)
	{
		_notices.Enqueue (new string[] { title, text });
	}

	void Update ()
	{
		// _timer starts at 0, so a notice queued while nothing is showing appears on the next
		// Update.
		_timer -= Time.deltaTime;
		if (_timer > 0f) {
			return;
		}
		bool show = _notices.Count > 0;
		if (show) {
			string[] notice = _notices.Dequeue ();
			// Fonts are reapplied before each notice, so a language change made in the meantime
			// takes effect.
			UpdateLanguage ();
			titleText.Text = notice [0];
			bodyText.Text = notice [1];
			_timer = showTime;
		}
		// While a notice is showing, Update returns early and the texts stay visible; once the
		// timer runs out with an empty queue, both texts are hidden.
		titleText.Hide (!show);
		bodyText.Hide (!show);
	}

	public void UpdateLanguage ()
	{
		titleText.SetFont (LanguageReferences.currFont, LanguageReferences.currMaterial);
		bodyText.SetFont (LanguageReferences.currFont, LanguageReferences.currMaterial);
	}
}
