// Stand-in for the Unity engine: camera, renderers, sprites, lights, particles, sound and the
// animator, kept as data with the behaviour the game relies on. Nothing is drawn or heard; sounds
// print a line.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go != null ? go.camera : null;
			}
		}

		public float aspect { get { return Screen.width / (float)Screen.height; } }

		/// <summary>
		/// Orthographic: the top-right pixel maps to the half-extents of the view around the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float x = c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect;
			float y = c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize;
			return new Vector3(x, y, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			float x = ((w.x - c.x) / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width;
			float y = ((w.y - c.y) / orthographicSize + 1f) * 0.5f * Screen.height;
			return new Vector3(x, y, w.z - c.z);
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override void ResetForCopy(GameObject newOwner)
		{
			base.ResetForCopy(newOwner);
			material = new Material { color = material.color };
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Sprite : Object
	{
		public Bounds bounds { get; }

		/// <summary>
		/// A sprite of the given size in world units, centred on its pivot.
		/// </summary>
		public Sprite(string name, Vector2 size)
		{
			this.name = name;
			bounds = new Bounds(Vector3.zero, size);
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public int emitCount;

		public void Emit()
		{
			emitCount++;
		}
	}

	public class ParticleSystem : Component
	{
		float stopTime = -1;
		public bool loop;
		public float duration = 1f;

		public bool isPlaying { get { return stopTime >= 0 && (loop || Time.time < stopTime); } }

		public void Play()
		{
			stopTime = Time.time + duration;
		}

		public void Stop()
		{
			stopTime = -1;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; }

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	/// <summary>
	/// Prints one line for each sound it starts.
	/// </summary>
	public class AudioSource : Behaviour
	{
		float startedAt = -1;
		float playedBefore;
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1f;
		public float pitch = 1f;

		public bool isPlaying {
			get {
				if (startedAt < 0 || clip == null) return false;
				return loop || playedBefore + Time.realtimeSinceStartup - startedAt < clip.length;
			}
		}

		internal override void OnEngineAwake()
		{
			if (playOnAwake && clip != null) Play();
		}

		public void Play()
		{
			if (clip == null) return;
			if (startedAt >= 0) playedBefore = 0;
			startedAt = Time.realtimeSinceStartup;
			Engine.Print(string.Format(CultureInfo.InvariantCulture, "sound: {0} (volume {1:0.##}{2})", clip.name, volume, loop ? ", loop" : ""));
		}

		public void Pause()
		{
			if (startedAt < 0) return;
			playedBefore += Time.realtimeSinceStartup - startedAt;
			startedAt = -1;
			if (clip != null) Engine.Print("sound paused: " + clip.name);
		}

		public void Stop()
		{
			startedAt = -1;
			playedBefore = 0;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			if (oneShot != null) Engine.Print("sound: " + oneShot.name + " (one shot)");
		}
	}

	/// <summary>
	/// Plays states: a state with sprite frames shows them on the object's SpriteRenderer each frame
	/// and, unless it is the resting state, returns to the resting state when they run out. A bool
	/// named in boolStates holds its state as the resting state while it is true.
	/// </summary>
	public class Animator : Behaviour
	{
		float stateTime;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public Dictionary<string, Sprite[]> frames = new Dictionary<string, Sprite[]>();
		public Dictionary<string, string> boolStates = new Dictionary<string, string>();
		public string defaultState;
		public string currentState;
		public float framesPerSecond = 12f;

		internal override void ResetForCopy(GameObject newOwner)
		{
			base.ResetForCopy(newOwner);
			stateTime = 0;
		}

		string restingState {
			get {
				foreach (KeyValuePair<string, string> entry in boolStates) {
					bool on;
					if (bools.TryGetValue(entry.Key, out on) && on) return entry.Value;
				}
				return defaultState;
			}
		}

		public void Play(string state)
		{
			currentState = state;
			stateTime = 0;
		}

		public void Play(string state, int layer, float normalizedTime)
		{
			Play(state);
		}

		public void SetBool(string boolName, bool value)
		{
			bools[boolName] = value;
			if (boolStates.ContainsKey(boolName)) Play(restingState);
		}

		internal void Advance(float deltaTime)
		{
			if (!enabled) return;
			if (currentState == null) Play(restingState);
			Sprite[] sprites;
			if (currentState == null || !frames.TryGetValue(currentState, out sprites) || sprites.Length == 0) return;
			stateTime += deltaTime;
			int index = (int)(stateTime * framesPerSecond);
			if (index >= sprites.Length) {
				if (currentState != restingState) {
					Play(restingState);
					Advance(0);
					return;
				}
				index %= sprites.Length;
			}
			SpriteRenderer r = GetComponent<SpriteRenderer>();
			if (r != null) r.sprite = sprites[index];
		}
	}
}
