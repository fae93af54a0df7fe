/*
 * Each physics step pushes this rigidbody toward pullTarget along the unit direction to it.
 */
using UnityEngine;

public class Attraction : MonoBehaviour
{
	public Transform pullTarget;
	public float pullForce = 100f;
	
	private Rigidbody _rb;
	
	// Use this for initialization
	void Start ()
	{
		_rb = rigidbody;
	}
	
	void FixedUpdate()
	{
		Vector3 directionToMove = pullTarget.position - _rb.position;
        directionToMove.Normalize();
        // Normalize runs first, so sqrMagnitude is 1 here and the force has magnitude pullForce.
        _rb.AddForce( directionToMove * pullForce * ( 1 / directionToMove.sqrMagnitude ) );
	}
}
