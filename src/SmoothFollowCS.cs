/*
 * Each frame, moves this object toward a point distance units behind its target along -z, closing
 * a damping × deltaTime share of the gap. For example, damping 3 at 0.02 s closes 6 %. Snap jumps
 * straight to that point.
 */
using UnityEngine;

public class SmoothFollowCS : MonoBehaviour
{
	public Transform target;
	public float distance = 100.0f;
	public float damping = 3.0f;
	
	void LateUpdate ()
	{
		if(target == null)
		{
			return;
		}
		
		transform.position = Vector3.Lerp(transform.position, Goal(), damping * Time.deltaTime);
	}
	
	public void Snap()
	{
		transform.position = Goal();
	}
	
	Vector3 Goal ()
	{
		return target.position - Vector3.forward * distance;
	}
}
