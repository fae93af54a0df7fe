/*
 * Declares a static store-opening method taking a lite flag; its body is empty.
 */
using UnityEngine;

public class AppStore
{
	public static void openAppStore(bool isLite)
	{
	}
}
