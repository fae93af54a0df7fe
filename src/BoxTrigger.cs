/*
 * Defines a trigger box that notifies registered Triggerable objects when the scene's Crate or
 * Platform enters or leaves it, and can show a particle box the size of the collider that
 * recolours or scatters on entry. Entry callbacks run on every tracked entry, but exit callbacks
 * wait until no tracked object is left inside. Both handlers do nothing while the level is paused,
 * and ResetParticles restores the starting colours, forces and emission.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxTrigger : MonoBehaviour {
	
	public bool visibleParticles;
	public int id;
	public GameObject particleFrame;
	public bool ChangeColorOnEnter;
	public bool ChangeColorOnExit;
	public bool DisperseOnEnter;
	public Color[] ParticleTriggeredColors;
	public Vector3 ParticleRandomForce;
	public Vector3 ParticleStaticForce;
	
	
	private List<Triggerable> _triggers = new List<Triggerable>();
	private GameObject _particles;
	private GameObject _crate;
	private GameObject _platform;
	/// <summary>
	/// Count of Crate or Platform colliders inside; exit notifications fire only when it reaches
	/// zero or below.
	/// </summary>
	private int _objectsInTrigger;
	private ParticleAnimator _particleAnim;
	private bool _particlesTriggered;
	private Color[] _normalColors;
	
	void Start () 
	{
		if( visibleParticles ) {
			//scale the displayed particles to the same size as the trigger
			BoxCollider col = GetComponent<BoxCollider>();
			
			// The frame is parented to this object and placed and scaled from the BoxCollider's
			// centre and size, so visibleParticles needs a BoxCollider.
			_particles = ( GameObject)Instantiate( particleFrame, Vector3.zero, Quaternion.identity );
			_particles.transform.parent = transform;
			_particles.transform.localPosition = col.center;
			_particles.transform.localRotation = Quaternion.identity;
			_particles.transform.localScale = col.size;
			
			//show particles on top of level
			_particles.particleEmitter.Emit();
			// Simulating one second up front means the particles are already spread out when the
			// level appears.
			_particles.particleEmitter.Simulate( 1f );
			
			_particleAnim = _particles.GetComponent<ParticleAnimator>();
			// Kept so exit handling and ResetParticles can restore the original colours.
			_normalColors = _particleAnim.colorAnimation;
			_particlesTriggered = false;
		}
		
		_objectsInTrigger = 0;
	}
	
	public void AddTriggerable( Triggerable obj )
	{
		_triggers.Add( obj );
	}
	
	public void RemoveTriggerable( Triggerable obj )
	{
		_triggers.Remove( obj );
	}
	
	public void ResetParticles()
	{
		_particlesTriggered = false;
		_objectsInTrigger = 0;
		
		if( _particleAnim != null ) {
			_particleAnim.colorAnimation = _normalColors;
			_particleAnim.rndForce = new Vector3( 0f, 0f, 0f );
			_particleAnim.force = new Vector3( 0f, 0f, 0f );
			_particles.particleEmitter.ClearParticles();
			_particles.particleEmitter.emit = true;
			_particles.particleEmitter.Emit();
			_particles.particleEmitter.Simulate( 1f );
		}
	}
	
	void OnTriggerEnter( Collider other )
	{
		if( LevelManager.Instance.paused ) return;
		
		// The lookup is cached after it succeeds and repeats on each event while the object is
		// missing.
		if( _crate == null ) {
			_crate = GameObject.Find( "/Crate" );
		}
		
		if( _platform == null ) {
			_platform = GameObject.Find( "/Platform" );
		}
		
		if( other.gameObject == _crate || other.gameObject == _platform ) {
			_objectsInTrigger++;
			
			foreach( Triggerable item in _triggers )
			{
				item.TriggerEnter();
			}
			
			//particle changes
			if( visibleParticles ) {
				// The array is only swapped when it has exactly five entries, the length of
				// colorAnimation.
				if( ChangeColorOnEnter && ParticleTriggeredColors.Length == 5 ) {
					_particleAnim.colorAnimation = ParticleTriggeredColors;
				}
				
				// _particlesTriggered makes the scatter happen once until ResetParticles; turning
				// off emit keeps new particles from refilling the box.
				if( !_particlesTriggered && DisperseOnEnter ) {
					_particleAnim.rndForce = ParticleRandomForce;
					_particleAnim.force = ParticleStaticForce;
					
					_particles.particleEmitter.emit = false;
					
					_particles.particleEmitter.Simulate( 0.1f );
					
					_particlesTriggered = true;
				}
			}
		}
	}
	
	void OnTriggerExit( Collider other )
	{
		if( LevelManager.Instance.paused ) return;
		
		if( _crate == null ) {
			_crate = GameObject.Find( "/Crate" );
		}
		
		if( _platform == null ) {
			_platform = GameObject.Find( "/Platform" );
		}
		
		if( other.gameObject == _crate || other.gameObject == _platform ) {
			_objectsInTrigger--;
			
			// With both Crate and Platform inside the count is 2, so one leaving gives 1 and no
			// exit fires; the <= test also covers a count below zero after an entry skipped during
			// pause.
			if( _objectsInTrigger <= 0 ) {
				foreach( Triggerable item in _triggers )
				{
					item.TriggerExit();
				}
				
				//particle changes
				if( ChangeColorOnExit && visibleParticles ) {
					_particleAnim.colorAnimation = _normalColors;
				}
			}
		}
	}
}
