/*
 * Tracks whether the crate is inside this trigger volume and switches the crate's Attraction pull
 * to 35 while it is inside and to 0 when it leaves. Other scripts read CrateInside, and Restart
 * clears the flag for a retry.
 */
using UnityEngine;

public class CrateSensor : MonoBehaviour
{
	public GameObject crate;
	private bool _crateInside;
	private Attraction _crateAttractionScript;
	
	public void Restart()
	{
		_crateInside = false;
	}
	
	public bool CrateInside
	{
		get { return _crateInside; }
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject == crate)
		{
			_crateInside = true;
			
			// The Attraction component is fetched once and cached for later enter and exit events.
			if(_crateAttractionScript == null)
			{
				_crateAttractionScript = crate.GetComponent<Attraction>();
			}
			_crateAttractionScript.pullForce = 35.0f;
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		// Catches a crate that is already overlapping when the flag was cleared (for example after
		// Restart) or that was not yet known, since no new enter event arrives in that case.
		if(!_crateInside)
		{
			if(crate == null)
			{
				// The crate reference is recovered by scene path when it was not assigned.
				crate = GameObject.Find("/Crate");
			}
			
			if(_crateAttractionScript == null)
			{
				_crateAttractionScript = crate.GetComponent<Attraction>();
			}
			
			if(other.gameObject == crate)
			{
				_crateInside = true;
				_crateAttractionScript.pullForce = 35.0f;
			}
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject == crate)
		{
			_crateInside = false;
			_crateAttractionScript.pullForce = 0.0f;
		}
	}
}
