/*
 * Counts how long the crate stays inside this island's trigger; after _winTime seconds it reports
 * success to the LevelManager and starts the lantern's celebration. If the crate leaves early, the
 * count drains back to zero at the same rate, and the lantern's spin follows the count as a
 * fraction of _winTime. The count is frozen while the level is paused, failed or already won, and
 * PlatformInside exposes whether the platform is also in the trigger.
 */
using UnityEngine;

public class Island : MonoBehaviour
{
	[SerializeField] private float _winTime = 1.5f;
	private float _currentTime;
	
	private bool _isCounting;
	private bool _platformInside;
	
	public GameObject crate;
	public GameObject platform;
	public TikiMan tikiMan;
	public Lantern lantern;
	public Light lanternLight;
	
	private LevelManager _levelManager;
	
	void Start()
	{
		_levelManager = LevelManager.Instance;
		lanternLight.enabled = false;
	}
	
	public bool PlatformInside
	{
		get { return _platformInside; }
	}
	
	void Update ()
	{
		if(_levelManager.paused || _levelManager.failed || _levelManager.success)
		{
			return;
		}
		
		if(_isCounting)
		{
			_currentTime += Time.deltaTime;
			// With the default 1.5 seconds, 0.75 seconds inside gives a spin fraction of 0.5.
			if(_currentTime >= _winTime)
			{
				_levelManager.OnSuccess();
				
				// Counting stops once success is reported, and the failed/success guard stops this
				// method from running again.
				_isCounting = false;
				
				lantern.StartEmitter();
				lanternLight.enabled = true;
			}
			
			lantern.SetSpinPercent(_currentTime / _winTime);
		}
		else if(_currentTime > 0.0f)
		{
			// Leaving early does not reset progress at once; e.g. 1.0 second of progress takes 1.0
			// second outside to drain to zero.
			_currentTime -= Time.deltaTime;
			if(_currentTime < 0.0f)
			{
				_currentTime = 0.0f;
			}
			
			lantern.SetSpinPercent(_currentTime / _winTime);
		}
	}
	
	public void Restart()
	{
		_isCounting = false;
		_currentTime = 0.0f;
		_platformInside = false;
		if(lantern != null)
		{
			lantern.Reset();
		}
		lanternLight.enabled = false;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject == crate)
		{
			_isCounting = true;
			tikiMan.ChangeState(TikiMan.TikiState.Excited);
		}
		
		if(other.gameObject == platform)
		{
			_platformInside = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject == crate)
		{
			_isCounting = false;
			tikiMan.ChangeState(TikiMan.TikiState.Idle);
		}
		
		if(other.gameObject == platform)
		{
			_platformInside = false;
		}
	}
}
