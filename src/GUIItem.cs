/*
 * An immediate-mode button that calls onClickCallback when pressed and onMouseOverCallback once
 * each time the pointer enters its rect.
 */
using UnityEngine;

public class GUIItem {
	
	public string name;
	public string text;
	public Rect rect;
	public bool isSelected;
	public GUICallbackType onMouseOverCallback;
	public GUICallbackType onClickCallback;
	
	private bool _mouseOver;
	
	public void Draw()
	{
		GUI.SetNextControlName( name );
		if( GUI.Button( rect, text ) ) {
			onEnter();
		}
		
		// Input.mousePosition counts y from the bottom and GUI rects count it from the top, so y
		// is flipped against Screen.height.
		bool mouseOver = rect.Contains( new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y ) );
		if( mouseOver && !_mouseOver ) {
			onMouseOverCallback( this, 0 );
		}
		_mouseOver = mouseOver;
	}
	
	public void onEnter()
	{
		if( onClickCallback != null ) {
			onClickCallback( this, 0 );
		}
	}
}
