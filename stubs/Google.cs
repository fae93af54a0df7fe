// Stand-in for the Google Analytics client: logs each event instead of sending it.
using UnityEngine;

public class Google : MonoBehaviour
{
	public static Google analytics;

	void Awake ()
	{
		analytics = this;
	}

	public void logEvent (string category, string action, string label, string value, int number)
	{
		Debug.Log("Analytics: " + category + " " + action + " " + label + " " + value + " " + number);
	}
}
