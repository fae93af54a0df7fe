/*
 * Sets up a sprite decal from inspector values: a UV rectangle and size for its SimpleSprite, and
 * a rotation from Euler angles. The same setup runs at Start and in both editor gizmo callbacks,
 * so the scene view shows the decal as it will look in play.
 */
using UnityEngine;

public class Decal : MonoBehaviour
{
	/// <summary>
	/// UV corners: (u0, v0) is the lower-left and (u1, v1) the upper-right of the texture region.
	/// </summary>
	public float u0;
	public float v0;
	
	public float u1 = 1.0f;
	public float v1 = 1.0f;
	
	public float width = 1.0f;
	public float height = 1.0f;
	
	public float rx;
	public float ry;
	public float rz;
	
	public int id;
	
	void Start ()
	{
		SimpleSprite ss = GetComponent<SimpleSprite>();
		if(ss != null)
		{
			// Corners become a Rect of origin plus extent; e.g. u0 = 0.25, u1 = 0.5 gives a UV
			// width of 0.25.
			ss.SetUVs(new Rect(u0, v0, u1-u0, v1-v0));
			
			ss.SetSize(width, height);
			ss.UpdateUVs();
		}
		
		// Decals with ids 19 to 23 are rotated relative to their parent; all others get an
		// absolute world rotation.
		if(id == 19 || id == 20 || id == 21 || id == 22 || id == 23)
		{
			transform.localRotation = Quaternion.Euler(rx, ry, rz);
		}
		else
		{
			transform.rotation = Quaternion.Euler(rx, ry, rz);
		}
	}
	
	public void OnDrawGizmosSelected()
	{
		SimpleSprite ss = GetComponent<SimpleSprite>();
		if(ss != null)
		{
			ss.SetUVs(new Rect(u0, v0, u1-u0, v1-v0));
			
			ss.SetSize(width, height);
			ss.UpdateUVs();
			// Only the editor paths reset the sprite color to white.
			ss.SetColor(Color.white);
		}
		
		if(id == 19 || id == 20 || id == 21 || id == 22 || id == 23)
		{
			transform.localRotation = Quaternion.Euler(rx, ry, rz);
		}
		else
		{
			transform.rotation = Quaternion.Euler(rx, ry, rz);
		}
	}
	
	public void OnDrawGizmos()
	{
		SimpleSprite ss = GetComponent<SimpleSprite>();
		if(ss != null)
		{
			ss.SetUVs(new Rect(u0, v0, u1-u0, v1-v0));
			
			ss.SetSize(width, height);
			ss.UpdateUVs();
			ss.SetColor(Color.white);
		}
		
		if(id == 19 || id == 20 || id == 21 || id == 22 || id == 23)
		{
			transform.localRotation = Quaternion.Euler(rx, ry, rz);
		}
		else
		{
			transform.rotation = Quaternion.Euler(rx, ry, rz);
		}
	}
}
