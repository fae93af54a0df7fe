/*
 * Each GUI pass draws a 64-pixel texture button in the screen's bottom-right corner and loads
 * scene 0 when it is clicked.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour
{
	public Texture texture;
	Rect _rect;
	
	public ExitButton()
	{
		_rect = new Rect( 0, 0, 64, 64 );
	}
	
	void OnGUI()
	{
		_rect.y = Screen.height - 64;
		_rect.x = Screen.width - 64;
		
		if( GUI.Button( _rect, texture ) ) {
			Application.LoadLevel( 0 );
		}
	}
}
