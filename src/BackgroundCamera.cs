/*
 * Stretches a sprite to fill this orthographic camera's view and crops the texture's UVs so the
 * image keeps its proportions instead of stretching. It recomputes on enable, after each level
 * load and when a sibling AspectRatio raises Changed; OnDisable removes the same handler.
 */
using UnityEngine;

public class BackgroundCamera : MonoBehaviour {
	
	public Texture2D texture;
	public SimpleSprite sprite;
	public bool anchorTop;
	public bool updateTexture = true;
	
	private Camera _camera;
	
	void OnEnable()
	{
		_camera = gameObject.GetComponent(typeof(Camera)) as Camera;
		
		ResizeCamera();
		
		AspectRatio ratio = GetComponent( typeof( AspectRatio ) ) as AspectRatio;
		if( ratio != null ) {
			ratio.Changed += new AspectRatio.ResolutionChanged( ResolutionChanged );
		}
	}
	
	void OnDisable()
	{
		AspectRatio ratio = GetComponent( typeof( AspectRatio ) ) as AspectRatio;
		if( ratio != null ) {
			ratio.Changed -= new AspectRatio.ResolutionChanged( ResolutionChanged );
		}
	}
	
	void OnLevelWasLoaded()
	{
		ResizeCamera();
	}
		
	
	void ResizeCamera()
	{
		sprite.SetSize( _camera.orthographicSize * 2f * _camera.aspect, _camera.orthographicSize * 2f );
		
		Vector2 uvSize = new Vector2();
		Vector2 uvOffset = new Vector2();
		
		float width = sprite.width;
		float height = sprite.height;
		
		// Example: a 16x9 view gives uvSize (1, 0.5625), ratio above 1, offsetY 0.21875, so the
		// rect is centred vertically.
		if( width > height ) {
			uvSize.x = 1;
			uvSize.y = height / width;
		} else {
			uvSize.x = width / height;
			uvSize.y =  1;
		}
		
		float ratio = uvSize.x / uvSize.y;
		
		float offsetX = 0;
		float offsetY = 0;
		
		if( ratio > 1 ) {
			offsetY = ( 1 - uvSize.y ) / 2f;
		} else {
			offsetX = ( 1 - uvSize.x ) / 2f;
		}
		
		Rect newRect;
		
		// Doubling the offset pushes the window to the top edge: 0.4375 + 0.5625 = 1.
		if( anchorTop ) {
			newRect = new Rect( ( 0 ) + offsetX, 0 + offsetY * 2, uvSize.x, uvSize.y);
		} else {
			newRect = new Rect( ( 0 ) + offsetX, 0 + offsetY, uvSize.x, uvSize.y);
		}
		
		sprite.SetUVs( newRect );
		
		if( updateTexture )
			sprite.gameObject.renderer.material.mainTexture = texture;
	}
	
	void ResolutionChanged( AspectRatio sender )
	{
		ResizeCamera();
	}
}
