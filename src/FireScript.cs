/*
 * Keeps a fire particle emitter on for a few frames after each Reset and then turns it off, giving
 * a short burst of emission.
 */
using UnityEngine;

public class FireScript : MonoBehaviour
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
		// After Reset the counter passes 0, 1 and 2 with emission on, and at 3 it is switched off,
		// so the emitter runs for three Update calls.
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
