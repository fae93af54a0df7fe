/*
 * Each physics step puts the rigidbody back at z = 0 and keeps only its z rotation, holding it in
 * the XY plane.
 */
using UnityEngine;


public class Fixed2D : MonoBehaviour
{
	protected Rigidbody _rb;
	
	// Use this for initialization
	void Start ()
	{
		_rb = rigidbody;
	}
	
	void FixedUpdate()
	{
		Vector3 pos = _rb.position;
		pos.z = 0;
		_rb.position = pos;
		
		Quaternion rot = _rb.rotation;
		_rb.rotation = Quaternion.Euler( 0, 0, rot.eulerAngles.z );
	}
}
