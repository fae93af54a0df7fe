/*
 * Lets the player drag a target point with the primary button to pan a SmoothFollowCS camera, and
 * zoom with the scroll wheel, within level bounds and a distance range. Input is ignored until
 * SetEnabled(true) points the follow script at dragTarget and applies the stored distance, and
 * paused also blocks it. ResetCamera restores the default distance, snaps the follow and reloads
 * bounds from LevelManager. When the DISPLAY_QUALITY option is 1, Start turns off Vignetting and
 * BloomAndFlares, which must then be on this object.
 */
using UnityEngine;

public class CameraPan : MonoBehaviour {
	
	public float factor = 1f;
	public float minDistance = 25f;
	public float maxDistance = 500f;
	public float defaultDistance;
	public Transform dragTarget;
	
	private SmoothFollowCS _smoothFollow;
	private Transform _cameraTransform;
	private bool _panEnabled;
	private bool _inputEnabled;
	private int _updateCount;
	private int _updateWait = 10;
	private Vector3 _panPos;
	private float _zDelta;
	private float _xDelta;
	private float _yDelta;
	private float _distance;
	private Bounds _levelBounds;
	
	public bool paused;
	
	// Use this for initialization
	void Start ()
	{
		_inputEnabled = false;
		_panEnabled = false;
		_panPos = Vector2.zero;
		_zDelta = 0;
		_yDelta = 0;
		_xDelta = 0;
		
		_smoothFollow = gameObject.GetComponent<SmoothFollowCS>();
		_distance = defaultDistance;
		
		_cameraTransform = transform;
		
		if( UserData.Instance.GetIntOption( "DISPLAY_QUALITY" ) == 1 ) {
			Vignetting vig = GetComponent("Vignetting") as Vignetting;
			vig.enabled = false;
			
			BloomAndFlares bloom = GetComponent("BloomAndFlares") as BloomAndFlares;
			bloom.enabled = false;
		}
		
		
	}
	
	public void SetEnabled( bool enable )
	{
		if( enable != _inputEnabled ) {
			if ( enable ) {
				_smoothFollow.target = dragTarget;
				_smoothFollow.distance = _distance;
				_inputEnabled = true;
			}
			else {
				_inputEnabled = false;
				
			}
			
			// Any state change drops a drag in progress so an old press position isn't reused.
			_panEnabled = false;
			_panPos = Vector3.zero;
			_zDelta = _yDelta = _xDelta = 0;
		}
	}
	
	public void ResetCamera()
	{
			_distance = defaultDistance;
			_smoothFollow.distance = _distance;
			_smoothFollow.Snap();
			
			SetLevelBounds(LevelManager.Instance.GetLevelBounds());
	}
	
	public void SetLevelBounds( Bounds levelBounds )
	{
		_levelBounds = levelBounds;
	}
	
	public bool IsEnabled()
	{
		return _inputEnabled;
	}
	
	public bool IsPanning()
	{
		return _panEnabled;
	}
	
	public Vector3 GetFocusPosition()
	{
		return dragTarget.position;
	}
	
	public void SetFocusPosition( Vector3 v )
	{
		dragTarget.position = v;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( !_inputEnabled ) return;
		
		if( paused ) return;
		
		// A drag only starts when the press did not land on UI.
		if( Input.GetButtonDown( "Fire1" ) && !UIManager.instance.DidPointerHitUI(0) )
		{
			_panEnabled = true;
			_panPos = Input.mousePosition;
		}
		else if( Input.GetButtonUp( "Fire1" ) )
		{
			_updateCount = 0;
			_panEnabled = false;
		}
		
		if( _panEnabled )
		{
			// The target moves opposite to the mouse movement since the last frame, scaled by
			// factor, so the scene follows the cursor.
			Vector3 dif = ( Input.mousePosition - _panPos );
			float dX = dif.x * factor;
			float dY = dif.y * factor;
			
			float x = dragTarget.position.x - dX;
			float y = dragTarget.position.y - dY;
			
			// Each axis is cancelled on its own if the target would leave the bounds. Example: at
			// x = max.x - 1 with dX = -3, x would be max.x + 2, so dX becomes 0.
			if( x < _levelBounds.min.x || x > _levelBounds.max.x ) {
				dX = 0;
			}
			
			if( y < _levelBounds.min.y || y > _levelBounds.max.y ) {
				dY = 0;
			}
			
			dragTarget.Translate( -dX, -dY, 0f, Space.World );
			
			_panPos = Input.mousePosition;
		}
		
		float d = Input.GetAxis( "Mouse ScrollWheel" );
		if( Mathf.Abs( d ) > 0.01f ) {
			// Positive scroll moves closer: d = 0.1 cuts distance by 10. A step landing at or
			// beyond either limit is dropped, not clamped.
			float newDistance = _smoothFollow.distance - ( d * 100f );
			if( newDistance > minDistance && newDistance < maxDistance ) {
				_distance = newDistance;
				_smoothFollow.distance = _distance;
			}
		}
	}
}
