/*
 * Checks the screen size on each fixed-timestep tick, and when width or height differs from the
 * last seen values it sets the attached camera's aspect to width over height and raises Changed.
 */
using UnityEngine;

public class AspectRatio : MonoBehaviour 
{
	public event ResolutionChanged Changed;
	
	int _oldWidth;
	int _oldHeight;
	
	/// <summary>
	/// Seeds the last seen size so the first tick fires nothing unless the size has changed.
	/// </summary>
	void Start () 
	{
		_oldWidth = Screen.width;
		_oldHeight = Screen.height;
	}
	
	void FixedUpdate () 
	{
		if ((Screen.width != _oldWidth) || (Screen.height != _oldHeight))
		{
			// update the camera aspect ratio
			camera.aspect = (float)Screen.width / (float)Screen.height;
	
			_oldWidth = Screen.width;
			_oldHeight = Screen.height;
	
			if (Changed != null)
			{
				Changed(this);
			}	
		}
	}
	
	#region Events
	public delegate void ResolutionChanged(AspectRatio sender);
	#endregion
}
