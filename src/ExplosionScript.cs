/*
 * Starts the fire and smoke effects found among its children when Explode is called; smoke is
 * skipped at display quality 1.
 */
using UnityEngine;

public class ExplosionScript : MonoBehaviour
{
	private FireScript fire;
	private SmokeScript smoke;
	
	void Start ()
	{
		fire = GetComponentInChildren<FireScript>();
		smoke = GetComponentInChildren<SmokeScript>();
	}
	
	public void Explode()
	{
		fire.Reset();
		
		if(UserData.Instance.GetIntOption("DISPLAY_QUALITY") != 1)
		{
			smoke.Reset();
		}
	}
}
