/*
 * Sizes an orthographic GUI camera against a 1920x1200 reference layout and exposes the resulting
 * view size and scale ratios for placing GUI elements. Sizes are computed on the first property
 * read or in Start, and again when a sibling AspectRatio reports a change. HideAll and ShowAll
 * move the camera to z 500 or -500, and EnableRendering swaps the culling mask with the one saved
 * in Start.
 */
using UnityEngine;

public class GUICamera : MonoBehaviour {
	
	private float _screenWidth;
	private float _screenHeight;
	private float _camWidth;
	private float _camHeight;
	private float _heightRatio;
	private bool _camInit;
	
	public bool camSizeChanged;
	public int cullMask;
	
	// Use this for initialization
	void Start ()
	{
		//resize the camera to account for changes in device aspect ratios
		if( !_camInit ) {
			ResizeCamera();
		}
		
		// Saved so EnableRendering(true) can restore it after it has been set to 0.
		cullMask = camera.cullingMask;
		
		AspectRatio ratio = GetComponent( typeof( AspectRatio ) ) as AspectRatio;
		if( ratio != null ) {
			ratio.Changed += new AspectRatio.ResolutionChanged( ResolutionChanged );
		}
	}
	
	void ResizeCamera()
	{
		
		_screenWidth = Screen.width;
		_screenHeight = Screen.height;
		
		// aspect compares the screen to 1920:1200; narrower screens get a taller view so the full
		// reference width stays visible. Example: 1024x768 gives aspect 0.8333, factor 1.2 and
		// orthographicSize 720, so the view is 1440 high and 1920 wide.
		float aspect = Screen.width / 1920f / ( Screen.height / 1200f );
		
		float factor = 1;
		
		if( aspect < 1 ) {
			factor = 1 / aspect;
		}
		
		_heightRatio = factor;
		
		gameObject.camera.orthographicSize = 1200f * factor / 2;

		_camHeight = gameObject.camera.orthographicSize * 2;
		_camWidth = _camHeight * gameObject.camera.aspect;
		
		_camInit = true;
	}
	
	//used to help place GUI elements at the correct positions
	//since now the cameras aspecatio changes when resized
	public float CamWidth
	{
		get {
			if( !_camInit ) ResizeCamera();
			return _camWidth;
		}
	}
	
	public float CamHeight
	{
		get {
			if( !_camInit ) ResizeCamera();
			return _camHeight;
		}
	}
	
	public float HeightRatio
	{
		get {
			if( !_camInit ) ResizeCamera();
			return _heightRatio;
		}
	}
	
	public float WidthRatio
	{
		get {
			if( !_camInit ) ResizeCamera();
			// With the 1024x768 example this is 1.2 * 1.3333 = 1.6.
			return _heightRatio * camera.aspect;
		}
	}
	
	public void HideAll()
	{
		gameObject.transform.position = new Vector3( 0, 0, 500 );
	}
	
	public void EnableRendering( bool tf )
	{
		if( tf ) {
			camera.cullingMask = cullMask;
		} else {
			camera.cullingMask = 0;
		}
	}

	public void ShowAll()
	{
		gameObject.transform.position = new Vector3( 0, 0, -500 );
	}
	
	void LateUpdate()
	{
	}
	
	void ResolutionChanged( AspectRatio sender )
	{
		ResizeCamera();
	}
}
