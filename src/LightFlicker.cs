/*
 * Flickers the attached light around the intensity it had at Start by adding two sine waves of
 * different speeds, scaled by intensityVariance.
 */
using UnityEngine;

public class LightFlicker : MonoBehaviour
{
	private float _timer;
	private float _startIntensity;
	
	public float intensityVariance = 0.5f;
	public float speedFactor = 1.0f;
	
	void Start ()
	{
		_startIntensity = light.intensity;
	}
	
	void Update ()
	{
		_timer += Time.deltaTime;
		
		// The sum stays within ±0.125, so with the default variance of 0.5 the intensity swings at
		// most ±0.0625; speedFactor scales both wave speeds together.
		float offset = Mathf.Sin(_timer * 50.0f * speedFactor) * 0.05f + Mathf.Cos(_timer * 175.0f * speedFactor) * 0.075f;
		
		light.intensity = _startIntensity + intensityVariance * offset;
	}
}
