/*
 * Dresses the level for the current campaign: sky, terrain textures and mesh, foliage colors,
 * music, sun color and ambient particle emitters are each picked by campaign index. Materials and
 * music are set in Start, while the sun and emitters are set once on the first Update. Each frame
 * while the LevelManager reports paused, active emitters are advanced by real elapsed time so the
 * ambience keeps moving. Reapply re-sets the leaf and vine colors.
 */
using UnityEngine;

public class Environment : MonoBehaviour
{
	/// <summary>
	/// Arrays are indexed by campaign index and may be shorter than the campaign count; the last
	/// entry is reused for higher indices.
	/// </summary>
	public Texture[] skies;
	public Texture[] terrainTextures;
	public Mesh[] terrainMeshes;
	public Color[] sunColors;
	public Color[] leafColors;
	public Color[] vineColors;
	
	public bool[] leafActive;
	public bool[] fireFliesActive;
	public bool[] rainActive;
	public bool[] starsActive;
	
	public Material skyMaterial;
	public Material leafMaterial;
	public Material vineMaterial;
	public Material[] terrainMaterials;
	
	public Light sun;
	public ParticleEmitter leaf;
	public ParticleEmitter fireFlies;
	public ParticleEmitter rain;
	public ParticleEmitter stars;
	
	public MeshFilter terrain;
	
	private bool _ran;
	/// <summary>
	/// Real time at the previous Update, used to measure how much to simulate the emitters while
	/// paused.
	/// </summary>
	private float _lastTime;
	
	// Use this for initialization
	void Start ()
	{
		int currIndex = GlobalSettings.Instance.GetCurrentCampaign().campaignIndex;
		
		// Clamped index: e.g. campaign 5 with three skies uses skies[2].
		skyMaterial.mainTexture = skies[Mathf.Min(currIndex, skies.Length - 1)];
		foreach(Material mat in terrainMaterials)
		{
			mat.mainTexture = terrainTextures[Mathf.Min(currIndex, terrainTextures.Length - 1)];
		}
		terrain.mesh = terrainMeshes[Mathf.Min(currIndex, terrainMeshes.Length - 1)];
		leafMaterial.color = leafColors[Mathf.Min(currIndex, leafColors.Length - 1)];
		vineMaterial.color = vineColors[Mathf.Min(currIndex, vineColors.Length - 1)];
		
		// Song numbers are one above the campaign index.
		AudioManager.Instance.PlaySong(currIndex + 1);
		
		_ran = false;
		
		_lastTime = Time.realtimeSinceStartup;
	}
	
	void Update()
	{
		// One-shot block guarded by _ran, so the sun and emitter setup happens on the first frame
		// only.
		if(!_ran)
		{
			int currIndex = GlobalSettings.Instance.GetCurrentCampaign().campaignIndex;
			
			sun.color = sunColors[Mathf.Min(currIndex, sunColors.Length - 1)];
			// Display quality 1 turns every ambient emitter off whatever the campaign flags say.
			leaf.emit = UserData.Instance.GetIntOption("DISPLAY_QUALITY") == 1 ? false : leafActive[Mathf.Min(currIndex, leafActive.Length - 1)];
			fireFlies.emit = UserData.Instance.GetIntOption("DISPLAY_QUALITY") == 1 ? false : fireFliesActive[Mathf.Min(currIndex, fireFliesActive.Length - 1)];
			rain.emit = UserData.Instance.GetIntOption("DISPLAY_QUALITY") == 1 ? false : rainActive[Mathf.Min(currIndex, rainActive.Length - 1)];
			stars.emit = UserData.Instance.GetIntOption("DISPLAY_QUALITY") == 1 ? false : starsActive[Mathf.Min(currIndex, starsActive.Length - 1)];
			
			_ran = true;
		}
		
		if(LevelManager.Instance.paused)
		{
			if(leaf.emit)
			{
				// The step is the real time since the last frame, so emitters move at wall-clock
				// speed while the level is paused.
				leaf.Simulate(Time.realtimeSinceStartup - _lastTime);
			}
			if(fireFlies.emit)
			{
				fireFlies.Simulate(Time.realtimeSinceStartup - _lastTime);
			}
			if(rain.emit)
			{
				rain.Simulate(Time.realtimeSinceStartup - _lastTime);
			}
			if(stars.emit)
			{
				stars.Simulate(Time.realtimeSinceStartup - _lastTime);
			}
		}
		
		// Updated every frame, paused or not, so a pause never simulates the time that passed
		// before it.
		_lastTime = Time.realtimeSinceStartup;
	}
	
	public void Reapply()
	{
		int currIndex = GlobalSettings.Instance.GetCurrentCampaign().campaignIndex;
		
		leafMaterial.color = leafColors[Mathf.Min(currIndex, leafColors.Length - 1)];
		// Reapply writes the vine color to the "_EmisColor" shader property, whereas Start sets
		// the vine material's main color.
		vineMaterial.SetColor("_EmisColor", vineColors[Mathf.Min(currIndex, vineColors.Length - 1)]);
	}
}
