// Stand-in for the game engine's built-in components and assets: blank art and sound, cameras, lights, particles, animations and rigid bodies that keep their state; nothing is rendered, played or simulated.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text = "") { this.text = text; }
	}

	public class Texture : Object
	{
		public int width = 256, height = 256;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class MovieTexture : Texture
	{
		internal static List<MovieTexture> playing = new List<MovieTexture>();
		float _elapsed;

		public float duration = 5f;

		public bool isPlaying { get { return playing.Contains(this); } }

		public void Play()
		{
			if (!isPlaying) playing.Add(this);
		}

		public void Pause() { playing.Remove(this); }

		public void Stop()
		{
			playing.Remove(this);
			_elapsed = 0;
		}

		internal void Advance(float dt)
		{
			_elapsed += dt;
			if (_elapsed >= duration) playing.Remove(this);
		}
	}

	public class Material : Object
	{
		Dictionary<string, Color> _colors = new Dictionary<string, Color>();

		public Texture mainTexture;
		public Color color = Color.white;

		public void SetColor(string property, Color value) { _colors[property] = value; }
		public Color GetColor(string property) { return _colors[property]; }
	}

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		float _startTime = -1;

		public AudioClip clip;
		public bool mute, loop;
		public List<KeyValuePair<AudioClip, float>> oneShots = new List<KeyValuePair<AudioClip, float>>();

		/// <summary>
		/// This stub works out isPlaying from Time.time and the clip length after Play, and
		/// PlayOneShot only records the clip and volume; Unity actually plays the sound.
		/// </summary>
		public bool isPlaying { get { return _startTime >= 0 && clip != null && (loop || Time.time - _startTime < clip.length); } }

		public void Play() { _startTime = Time.time; }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			oneShots.Add(new KeyValuePair<AudioClip, float>(clip, volumeScale));
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f, normalizedTime, time;
		public bool enabled;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get {
				AnimationState state;
				// An unknown name creates a new, disabled state in this stub, unlike Unity, which
				// returns null.
				if (!_states.TryGetValue(name, out state)) _states[name] = state = new AnimationState { name = name };
				return state;
			}
		}

		public bool isPlaying { get { return _states.Values.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { return this[name].enabled; }

		public bool Play(string name)
		{
			Stop();
			this[name].enabled = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in _states.Values) s.enabled = false;
		}

		public void Stop(string name) { this[name].enabled = false; }
	}

	public class ParticleEmitter : Behaviour
	{
		public bool emit = true;
		public float minEmission = 50, maxEmission = 50;
		public int particleCount;

		public void Emit() { Emit((int)((minEmission + maxEmission) / 2)); }
		public void Emit(int count) { particleCount += count; }

		public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color, float rotation, float angularVelocity)
		{
			particleCount++;
		}

		public void ClearParticles() { particleCount = 0; }

		public void Simulate(float deltaTime)
		{
			if (emit && deltaTime > 0) particleCount += Mathf.Max(1, (int)(deltaTime * (minEmission + maxEmission) / 2));
		}
	}

	public class ParticleAnimator : Component
	{
		public Color[] colorAnimation = new Color[5];
		public Vector3 rndForce, force;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		float? _aspect;

		public float orthographicSize = 100f;
		public int cullingMask = -1;

		public float aspect
		{
			get { return _aspect ?? (float)Screen.width / Screen.height; }
			set { _aspect = value; }
		}
	}

	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public CollisionDetectionMode collisionDetectionMode;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force)
		{
			velocity += force * (Time.fixedDeltaTime / mass);
		}

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = position - explosionPosition;
			float distance = away.magnitude;
			// With radius 0 this stub pushes no body that is off the centre, unlike Unity, where a
			// radius of 0 applies the full force at any distance.
			if (distance > explosionRadius) return;
			Vector3 direction = distance > 1e-5f ? away / distance : Vector3.up;
			AddForce(direction * explosionForce * (1f - distance / explosionRadius));
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;

		public Rigidbody attachedRigidbody
		{
			get {
				for (Transform t = transform; t != null; t = t.parent) if (t.rigidbody) return t.rigidbody;
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public Collider collider;

		public Collision(Collider collider, Vector3 relativeVelocity)
		{
			this.collider = collider;
			this.relativeVelocity = relativeVelocity;
		}

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			// This stub tests only each collider's transform position, whereas Unity tests the
			// collider's shape, so a large collider whose centre lies outside the sphere is missed
			// here.
			return Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>()
				.Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && Vector3.Distance(c.transform.position, position) <= radius).ToArray();
		}
	}
}
