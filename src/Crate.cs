/*
 * Runs the player's crate: it watches its own motion and contacts and reports failures (idling,
 * touching terrain, hitting too hard) to the shared LevelManager, and marks the level imperfect on
 * the first touch of a "Level" object. It also resets the weightless timer on contacts away from
 * the platform. On a crash or a win it hides itself and swaps in a pre-built, hidden copy of the
 * pieces prefab that is blown apart. ResetPieces must have run (Start does it) before BreakApart,
 * and Restart rebuilds the pieces and stars for a retry.
 */
using UnityEngine;

public class Crate : MonoBehaviour
{
	/// <summary>
	/// Relative collision speed above which the crate shatters and the level fails with CRASH.
	/// </summary>
	public float breakLimit = 200.0f;
	/// <summary>
	/// Seconds the crate may stay nearly still before the level fails with TIME.
	/// </summary>
	public float idleFailTime = 3.0f;
	
	public AudioClip[] woodHits;
	private AudioSource _audio;
	
	public Star star1;
	public Star star2;
	public Star star3;
	
	public GameObject pieces;
	public float explosionForce;
	private GameObject _piecesInstance;
	/// <summary>
	/// Rigidbodies of the current pieces instance, refreshed by every ResetPieces so BreakApart
	/// pushes the live copies.
	/// </summary>
	private Component[] _piecesBodies;
	private ParticleEmitter _piecesSparks;
	
	private GameObject _platform;
	
	private GameObject _platformThruster1;
	private GameObject _platformThruster2;
	private GameObject _platformThruster3;
	private GameObject _platformThruster4;
	
	private float _currFailTime;
	
	private LevelManager _levelManager;
	
	private bool _perfection = true;
	
	/// <summary>
	/// Countdown that throttles hit sounds to at most one per 0.5 seconds; Update drains it and
	/// PlayHitSound refills it.
	/// </summary>
	private float _hitSoundTimer = 0.5f;
	
	void Start (){
		_audio = GetComponent<AudioSource>();
		_levelManager = LevelManager.Instance;
		_hitSoundTimer = 0.5f;
		
		ResetPieces();
		
		rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
		// The same drag values SetNoviceHandling applies, so the saved option takes effect before
		// any in-game toggle.
		if(UserData.Instance.GetBoolOption("OPTION_NOVICEHANDLING"))
		{
			rigidbody.drag = 0.2f;
			rigidbody.angularDrag = 0.7f;
		}
	}
	
	void Update()
	{
		_hitSoundTimer -= Time.deltaTime;
	}
	
	void FixedUpdate ()
	{
		if(!(_levelManager.failed || _levelManager.success))
		{
			float vx = rigidbody.velocity.x;
			float vy = rigidbody.velocity.y;
			// Only x and y count, so motion along z never keeps the crate "moving"; e.g. vx = 0.6,
			// vy = 0.6 gives 0.72, below 0.8, so the idle timer runs.
			float speedSqr = vx * vx + vy * vy;
			
			if(speedSqr < 0.8f)
			{
				_currFailTime += Time.deltaTime;
				if(_currFailTime >= idleFailTime)
				{
					LevelManager.Instance.OnFailure(LevelManager.FailureType.TIME);
				}
			}
			else
			{
				// Any real movement restarts the full idleFailTime window rather than just pausing
				// the count.
				_currFailTime = 0.0f;
			}
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.relativeVelocity.magnitude > 20.0f)
		{
			PlayHitSound(collision.relativeVelocity.magnitude);
		}
		
		if(collision.collider.tag == "Terrain" && !(_levelManager.failed || _levelManager.success))
		{
			_levelManager.OnFailure(LevelManager.FailureType.TERRAIN);
		}
		
		// The failed/success checks keep a crate that already ended the level from breaking and
		// reporting again.
		if(collision.relativeVelocity.magnitude > breakLimit && !(_levelManager.failed || _levelManager.success))
		{
			BreakApart(transform.position, explosionForce, false);
			
			_levelManager.OnFailure(LevelManager.FailureType.CRASH, true);
			
			CommonFunctions.SetAchievementProgress("20", 1);
		}
		
		// Was it perfect?
		if(_perfection && collision.collider.tag == "Level")
		{
			_perfection = false;
			// Copied into LevelManager at once, and only on the first such hit, so later hits cost
			// nothing.
			_levelManager.perfection = _perfection;
		}
		
		// Don't reset if we hit the platform
		if(_platform == null)
		{
			// Platform objects are looked up by scene path on first contact and cached; each
			// lookup repeats only while its result is still null.
			_platform = GameObject.Find("/Platform");
		}
		
		if(_platformThruster1 == null)
		{
			_platformThruster1 = GameObject.Find("/Platform/ThrusterLeftBackShape");
		}
		if(_platformThruster2 == null)
		{
			_platformThruster2 = GameObject.Find("/Platform/ThrusterRightBackShape");
		}
		if(_platformThruster3 == null)
		{
			_platformThruster3 = GameObject.Find("/Platform/ThrusterLeftFrontShape");
		}
		if(_platformThruster4 == null)
		{
			_platformThruster4 = GameObject.Find("/Platform/ThrusterRightFrontShape");
		}
		
		// Until all five platform objects are found, no collision resets the weightless timer.
		if(_platform != null &&
			_platformThruster1 != null &&
			_platformThruster2 != null &&
			_platformThruster3 != null &&
			_platformThruster4 != null &&
			collision.gameObject != _platform &&
			collision.gameObject != _platformThruster1 &&
			collision.gameObject != _platformThruster2 &&
			collision.gameObject != _platformThruster3 &&
			collision.gameObject != _platformThruster4)
		{
			_levelManager.ResetWeightlessTimer();
		}
	}
	
	public void Restart()
	{
		// The pieces are rebuilt only if Start has already made a set, so fresh, unmoved pieces
		// replace the scattered ones.
		if(_piecesInstance != null)
		{
			ResetPieces();
		}
		star1.Restart();
		star2.Restart();
		star3.Restart();
		
		_perfection = true;
		
		_currFailTime = 0.0f;
	}
	
	public void OnSuccess(int starCount)
	{
		Vector3 wc = transform.position;
		
		star1.Explode(wc, new Vector3(0, 10.0f, -10.0f));
		// Stars explode cumulatively: starCount 1 fires only star1, 2 adds star2 to the right, 3
		// adds star3 to the left, all launched upward and toward negative z.
		if(starCount > 1)
		{
			star2.Explode(wc, new Vector3(10.0f, 10.0f, -10.0f));
			if(starCount > 2)
			{
				star3.Explode(wc, new Vector3(-10.0f, 10.0f, -10.0f));
			}
		}
		
		BreakApart(wc, explosionForce, true);
	}
	
	public void BreakApart(Vector3 explosionPos, float explodeForce, bool showSparks)
	{
		// Hiding the whole crate hierarchy first means the pieces appear in its place rather than
		// alongside it.
		gameObject.SetActiveRecursively(false);
		
		_piecesInstance.transform.position = transform.position;
		_piecesInstance.SetActiveRecursively(true);
		
		foreach(Rigidbody rb in _piecesBodies)
		{
			// Each piece is pushed away from explosionPos with a fixed 30-unit radius; the foreach
			// casts each stored Component to Rigidbody.
			rb.AddExplosionForce(explodeForce, explosionPos, 30.0f);
		}
		
		if(showSparks)
		{
			_piecesSparks.enabled = true;
		}
	}
	
	private void ResetPieces()
	{
		Destroy(_piecesInstance);
		// The new set spawns unrotated at the crate's current position; BreakApart moves it again
		// at the moment of breaking.
		_piecesInstance = (GameObject)Instantiate(pieces, transform.position, Quaternion.identity);
		
		_piecesBodies = _piecesInstance.GetComponentsInChildren(typeof(Rigidbody));
		
		ParticleEmitter[] peList = _piecesInstance.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter pe in peList)
		{
			// If several emitters share this name the last one found is kept; if none does,
			// _piecesSparks is not assigned here.
			if(pe.gameObject.name == "SuccessSparks")
			{
				_piecesSparks = pe;
			}
		}
		
		// Pieces stay hidden until BreakApart activates them.
		_piecesInstance.SetActiveRecursively(false);
	}
	
	public void PlayHitSound(float mag)
	{
		if(_hitSoundTimer <= 0.0f)
		{
			// Volume rises linearly from 0 at speed 20 to full at 50; e.g. mag 35 gives (35 - 20)
			// / 30 = 0.5, and mag 70 clamps to 1.
			_audio.PlayOneShot(woodHits[Random.Range(0,woodHits.Length)], Mathf.Clamp01((mag - 20.0f) / 30.0f));
			_hitSoundTimer = 0.5f;
		}
	}
	
	public void SetNoviceHandling(bool noviceControls)
	{
		if(noviceControls)
		{
			rigidbody.drag = 0.2f;
			rigidbody.angularDrag = 0.7f;
		}
		else
		{
			rigidbody.drag = 0.025f;
			rigidbody.angularDrag = 0.025f;
		}
	}
}
