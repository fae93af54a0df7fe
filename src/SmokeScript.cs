/*
 * Turns particle emission off a few frames after Start or after Reset.
 */
using UnityEngine;

public class SmokeScript : MonoBehaviour
{
	private ParticleEmitter emitter;
	private int emitOffCounter;
	
	void Start ()
	{
		emitter = GetComponent<ParticleEmitter>();
		emitOffCounter = 0;
	}
	
	void Update ()
	{
		// The counter is 0 at the first Update, so emit turns false in the fourth Update.
		if(emitOffCounter > 2)
		{
			emitter.emit = false;
		}
		emitOffCounter++;
	}
	
	public void Reset()
	{
		emitter.emit = true;
		emitOffCounter = 0;
	}
}
