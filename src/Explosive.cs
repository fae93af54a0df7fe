/*
 * Handles explosive objects: touching the crate or platform, or being caught in a neighbour's
 * blast, sets one off. A blast pushes every rigidbody in range and arms every other Explosive
 * within range to go off after a short delay, so blasts chain. If the crate is in range it
 * shatters the crate and fails the level with TNT. The crate and platform bodies are static,
 * shared by all instances and looked up by scene path whenever one is missing, and Reset brings an
 * exploded object back for a retry.
 */
using UnityEngine;

public class Explosive : MonoBehaviour
{
	[SerializeField] private Color _gizmoColor;
	
	/// <summary>
	/// Static fields are shared by every Explosive, so one lookup serves them all.
	/// </summary>
	private static Rigidbody _platform;
	private static Rigidbody _crate = null;
	private static Crate _crateScript = null;
	
	private ExplosionScript _explosionScript;
	private LevelManager _levelManager;
	
	public float explosionForce = 100.0f;
	public float explosionRadius = 30.0f;
	/// <summary>
	/// Below 0 means idle; a neighbour's blast sets it to 0, Update counts it up, and past 0.1
	/// seconds the object explodes, which puts about a 0.1-second delay on each link of a chain.
	/// </summary>
	public float _explodeTimer = -1.0f;
	
	int _layer = -1;
	
	void Start ()
	{
		_layer = LayerMask.NameToLayer("CanHit");
		
		_explosionScript = gameObject.GetComponentInChildren<ExplosionScript>();
		_levelManager = LevelManager.Instance;
		_explodeTimer = -1.0f;
	}
	
	void Update ()
	{
		if(_crate == null || _platform == null || _crateScript == null)
		{
			// Retried every frame until the crate, its Crate script and the platform are all
			// found.
			ResetBodies();
		}
		
		if(_explodeTimer >= 0.0f)
		{
			_explodeTimer += Time.deltaTime;
		}
		if(_explodeTimer > 0.1f)
		{
			Explode();
		}
	}
	
	void OnCollisionEnter(Collision info)
	{
		if(_crate != null && _platform != null)
		{
			if(info.rigidbody == _crate || info.rigidbody == _platform)
			{
				Explode();
			}
		}
	}
	
	public void Reset()
	{
		ParticleEmitter[] peArray = gameObject.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter pe in peArray)
		{
			pe.ClearParticles();
		}
		
		gameObject.SetActiveRecursively(true);
		
		// Disarms any pending chain timer so a restarted level does not explode on its own.
		_explodeTimer = -1.0f;
	}
	
	void Explode()
	{
		bool crateInside = false;
		
		// Inspector force is scaled by 1000; e.g. the default 100 becomes 100000.
		float actualForce = explosionForce * 1000.0f;
		
		AudioManager.Instance.PlayExplosion();
		// The layer mask includes every layer except "CanHit", so colliders on that layer are
		// neither pushed nor counted.
		Collider[] colliders = Physics.OverlapSphere(transform.position, explosionRadius, ~(1 << _layer));
		for(int i = 0; i < colliders.Length; ++i)
		{
			// Cascade other explosions if we're within range
			Explosive e = colliders[i].GetComponent<Explosive>();
			if(e != null)
			{
				if(e != this)	// Don't explode ourselves
				{
					// A timer at 0 arms the neighbour; it explodes from its own Update slightly
					// later rather than recursively within this call.
					e._explodeTimer = 0.0f;
				}
			}
			
			// Did we hit the crate?
			Crate c = colliders[i].GetComponent<Crate>();
			if(c != null)
			{
				crateInside = true;
			}
			
			// Apply an explosive force to all rigidbodies
			Rigidbody rb = colliders[i].GetComponent<Rigidbody>();
			if(rb != null)
			{
				rb.AddExplosionForce(actualForce, transform.position, explosionRadius);
			}
		}
		
		// Fire the explosion visuals
		_explosionScript.Explode();
		
		// If the crate is within range break it to pieces
		if(crateInside && !_levelManager.failed)
		{
			// The crate's pieces get a fifth of the blast force, e.g. 20000 for the default.
			_crateScript.BreakApart(transform.position, actualForce * 0.2f, false);
			_levelManager.OnFailure(LevelManager.FailureType.TNT, true);
		}
		
		// Deactivation stops this object's Update and collisions, so it explodes only once until
		// Reset.
		gameObject.active = false;
	}
	
	static void ResetBodies()
	{
		GameObject go = GameObject.Find("/Crate");
		if(go != null)
		{
			_crate = go.rigidbody;
			_crateScript = go.GetComponent<Crate>();
		}
		go = GameObject.Find("/Platform");
		if(go != null)
		{
			_platform = go.rigidbody;
		}
	}
	
	void OnDrawGizmosSelected()
	{
		Gizmos.color = _gizmoColor;
		Gizmos.DrawWireSphere(transform.position, explosionRadius);
	}
}
