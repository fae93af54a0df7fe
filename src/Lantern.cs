/*
 * Animates the goal lantern from a progress fraction that Island supplies. Progress is split into
 * four quarters, and crossing into a new quarter plays a sound and, before the last quarter,
 * throws a spray of particles. Within each quarter the Spin clip is posed by an eased time.
 * StartEmitter fires the finale emitters, and Reset clears particles and returns the pose to zero.
 */
using UnityEngine;

public class Lantern : MonoBehaviour
{
	private Animation anim;
	private float animSpeed;
	private float percent;
	public ParticleEmitter lanternEmitter;
	public ParticleEmitter lanternExplosion;
	public int SpinParticleCount = 10;
	
	/// <summary>
	/// Quarters completed at the last call, used to detect when a new quarter is entered.
	/// </summary>
	private int _currRotIndex;
	public AudioSource lanternSound;
	
	void Start ()
	{
		anim = GetComponentInChildren<Animation>();
		animSpeed = 10.0f / 3.0f;
		anim["Spin"].speed = animSpeed;
		anim["Spin"].enabled = true;
	}
	
	public void Reset()
	{
		if(lanternEmitter != null)
		{
			lanternEmitter.ClearParticles();
		}
		if(lanternExplosion != null)
		{
			lanternExplosion.ClearParticles();
		}
		SetSpinPercent(0.0f);
	}
	
	void Update ()
	{
		// Stopping Spin every frame keeps the clip from advancing by itself; its pose comes only
		// from the normalizedTime written in SetSpinPercent.
		anim.Stop("Spin");
		
		if(lanternExplosion != null)
		{
			// Switching the explosion emitter off each frame limits StartEmitter's explosion to a
			// single frame of emission.
			lanternExplosion.emit = false;
		}
	}
	
	// Called from Island
	public void SetSpinPercent(float currentPercent)
	{
		// E.g. 0.6 gives floor(2.4) = 2 quarters; at exactly 1.0 this is 4, which plays the sound
		// but skips the spray.
		int numRots = (int)Mathf.Floor(currentPercent * 4.0f);
		if(numRots > _currRotIndex)
		{
			// Play a sound
			lanternSound.Play();
			
			// Emit particles
			if(numRots < 4)
			{
				for(int i = 0; i < SpinParticleCount; i++)
				{
					Vector3 direction = Vector3.zero;
					
					direction.x = Random.Range(-8.0f, 8.0f);
					direction.z = Random.Range(-8.0f, 8.0f);
					direction.y = Random.Range(18.0f, 28.0f);
					
					lanternEmitter.Emit(lanternExplosion.transform.position, direction, Random.Range(5.0f, 8.0f), Random.Range(0.5f, 0.75f), Color.white, Random.Range(0.0f, 360.0f), Random.Range(-90.0f, 90.0f));
				}
			}
		}
		// Stored even when it goes down, so as progress drains and rises again each quarter plays
		// its sound again.
		_currRotIndex = numRots;
		
		currentPercent %= 0.25f;
		
		// Eases the position within the quarter; e.g. 0.375 leaves 0.125, and (0.5)^2 / 4 =
		// 0.0625.
		percent = Mathf.Pow(currentPercent * 4.0f, 2.0f) / 4.0f;
		if(percent < 0.0f)
		{
			percent = 0.0f;
		}
		if(percent > 0.99f)
		{
			percent = 1.0f;
		}
		
		anim["Spin"].normalizedTime = percent;
		anim.Play("Spin");
	}
	
	// Called from Island
	public void StartEmitter()
	{
		lanternEmitter.emit = true;
		lanternExplosion.emit = true;
	}
}
