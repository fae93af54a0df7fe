using UnityEngine;

public class Star : MonoBehaviour
{
	private bool _saved;
	private Transform _parent;
	private Vector3 _localPosition;
	
	// Kept on first use rather than in Awake, which a star hidden from the start may not get.
	void SaveStart ()
	{
		if(!_saved)
		{
			_parent = transform.parent;
			_localPosition = transform.localPosition;
			_saved = true;
		}
	}
	
	public void Explode(Vector3 worldCenter, Vector3 velocity)
	{
		SaveStart();
		gameObject.SetActiveRecursively(true);
		transform.parent = null;
		transform.position = worldCenter;
		rigidbody.velocity = velocity;
	}
	
	public void Restart()
	{
		SaveStart();
		transform.parent = _parent;
		transform.localPosition = _localPosition;
		gameObject.SetActiveRecursively(false);
	}
}
