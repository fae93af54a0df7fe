/*
 * Registers itself with its BoxTrigger at Start and plays the TriggerEnter or TriggerExit
 * animation when called.
 */
using UnityEngine;

public class Triggerable : MonoBehaviour
{
	public BoxTrigger trigger;
	
	void Start ()
	{
		trigger.AddTriggerable(this);
	}
	
	public void TriggerEnter()
	{
		animation.Play("TriggerEnter");
	}
	
	public void TriggerExit()
	{
		animation.Play("TriggerExit");
	}
}
