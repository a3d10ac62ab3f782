// Stands in for the Unity engine's assets and built-in components: TextAsset, textures, Material, Shader, Mesh, Font, audio, Animation, ParticleSystem, Camera, colliders, renderers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] _bytes = new byte[0];

		public string text { get { return Encoding.UTF8.GetString(_bytes); } }
		public byte[] bytes { get { return _bytes; } }
		public override string ToString() { return text; }
	}

	public class Texture : Object
	{
		internal int _width = 1, _height = 1;

		public int width { get { return _width; } }
		public int height { get { return _height; } }
		public Vector2 texelSize { get { return new Vector2(1f / _width, 1f / _height); } }
	}

	public class Texture2D : Texture
	{
		internal Texture2D() { }
		/// <summary>
		/// The format and mipmap arguments are ignored here, unlike Unity, which uses them for the
		/// texture it creates; only the size is kept.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { _width = width; _height = height; }

		/// <summary>
		/// ReadPixels does nothing here, unlike Unity, which copies pixels from the active render
		/// target into the texture; EncodeToPNG likewise gives an empty array where Unity gives PNG
		/// data.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public byte[] EncodeToPNG() { return new byte[0]; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { _width = width; _height = height; }
		public static RenderTexture active { get; set; }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

		internal Shader() { }

		public static Shader Find(string name)
		{
			Shader s;
			// Any name yields a shader, one cached instance per name, so Find never returns null
			// here, unlike Unity, which returns null for a shader it cannot find.
			if (!s_shaders.TryGetValue(name, out s)) s_shaders[name] = s = new Shader { _name = name };
			return s;
		}
	}

	public class Material : Object
	{
		internal Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { _name = source.name; shader = source.shader; mainTexture = source.mainTexture; }

		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Color[] colors { get; set; } = new Color[0];

		public void RecalculateBounds() { }
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; colors = new Color[0]; }
	}

	public class Font : Object
	{
		public void RequestCharactersInTexture(string characters) { }
	}

	public class AudioClip : Object
	{
		internal float _length;
		public float length { get { return _length; } }
	}

	public class AnimationClip : Object
	{
		[SerializeField] internal float _length;
		[SerializeField] internal AnimationEvent[] _events;
		public WrapMode wrapMode { get; set; }
		internal float length { get { return _length; } }
	}

	// a clip's event: at its time the animated object is sent the message functionName (with intParameter)
	public sealed class AnimationEvent
	{
		[SerializeField] internal string functionName;
		[SerializeField] internal float time;
		[SerializeField] internal int intParameter;
	}

	public sealed class AnimationCurve
	{
		readonly List<Keyframe> _keys = new List<Keyframe>();

		public Keyframe[] keys { get { return _keys.ToArray(); } }
		public int length { get { return _keys.Count; } }
		/// <summary>
		/// Stored but ignored by Evaluate, unlike Unity, which loops or ping-pongs the curve past
		/// its last key when this is set so.
		/// </summary>
		public WrapMode postWrapMode { get; set; }

		public int AddKey(float time, float value)
		{
			int i = 0;
			while (i < _keys.Count && _keys[i].time < time) i++;
			if (i < _keys.Count && _keys[i].time == time) return -1;
			_keys.Insert(i, new Keyframe(time, value));
			return i;
		}

		// Hermite interpolation with auto (Catmull-Rom style) tangents, clamped outside the keys
		public float Evaluate(float time)
		{
			int n = _keys.Count;
			if (n == 0) return 0f;
			if (time <= _keys[0].time) return _keys[0].value;
			if (time >= _keys[n - 1].time) return _keys[n - 1].value;
			int i = 0;
			while (_keys[i + 1].time < time) i++;
			Keyframe a = _keys[i], b = _keys[i + 1];
			float dt = b.time - a.time, t = (time - a.time) / dt;
			float m0 = Tangent(i) * dt, m1 = Tangent(i + 1) * dt;
			float t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * m0 + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * m1;
		}

		float Tangent(int i)
		{
			int lo = Math.Max(i - 1, 0), hi = Math.Min(i + 1, _keys.Count - 1);
			float dt = _keys[hi].time - _keys[lo].time;
			return dt == 0f ? 0f : (_keys[hi].value - _keys[lo].value) / dt;
		}
	}

	public class Renderer : Component
	{
		public Material material { get; set; }
		public bool enabled { get; set; } = true;

		internal override void CopyEngineState(Component src) { material = ((Renderer)src).material; enabled = ((Renderer)src).enabled; }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }

		internal override void CopyEngineState(Component src) { mesh = ((MeshFilter)src).mesh; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		public Bounds bounds
		{
			get
			{
				var box = this as BoxCollider;
				if (box == null) return new Bounds(transform.position, Vector3.zero);
				Vector3 s = Vector3.Mul(transform.lossyScale, box.size);
				return new Bounds(transform.TransformPoint(box.center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		internal override void CopyEngineState(Component src) { var c = (Collider)src; enabled = c.enabled; isTrigger = c.isTrigger; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }

		internal override void CopyEngineState(Component src) { base.CopyEngineState(src); size = ((BoxCollider)src).size; center = ((BoxCollider)src).center; }
	}

	// an orthographic camera of half-height 1 looking down +z (NGUI's UI camera)
	public class Camera : Behaviour
	{
		/// <summary>
		/// Any Camera found is returned here, unlike Unity, which returns the first enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }

		public RenderTexture targetTexture { get; set; }
		public void Render() { }

		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			return transform.TransformPoint(new Vector3((p.x * 2f - 1f) * aspect, p.y * 2f - 1f, p.z));
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z)); }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = transform.InverseTransformPoint(p);
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3((v.x / aspect + 1f) * 0.5f * Screen.width, (v.y + 1f) * 0.5f * Screen.height, v.z);
		}
	}

	// simulated playback: playing for clip.length seconds of game time unless looping
	public class AudioSource : Behaviour
	{
		float _playedAt;
		bool _playing;

		public AudioSource() { }

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool ignoreListenerVolume { get; set; }

		public bool isPlaying
		{
			get { return _playing && clip != null && (loop || Time.time - _playedAt < clip.length); }
		}

		public void Play() { _playing = true; _playedAt = Time.time; }
		public void Stop() { _playing = false; }
		/// <summary>
		/// Pause only clears the playing flag, just as Stop does, unlike Unity, which keeps the
		/// paused position.
		/// </summary>
		public void Pause() { _playing = false; }
		/// <summary>
		/// Nothing is played here and isPlaying is not affected, unlike Unity, which plays the clip
		/// once alongside the current one.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		internal override void CopyEngineState(Component src)
		{
			base.CopyEngineState(src);
			var a = (AudioSource)src;
			clip = a.clip; volume = a.volume; pitch = a.pitch; loop = a.loop; ignoreListenerVolume = a.ignoreListenerVolume;
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public class TrackedReference
	{
	}

	public class AnimationState : TrackedReference
	{
		internal bool _playing;

		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get { return clip != null ? clip.length : 0f; } }
	}

	// legacy animation bookkeeping: states advance in time and stop at their length unless looping
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> _states = new List<AnimationState>();

		[SerializeField] AnimationClip _clip;

		public AnimationClip clip { get { return _clip; } set { _clip = value; } }
		public bool playAutomatically { get; set; } = true;

		public AnimationState this[string name] { get { return State(name); } }

		AnimationState State(string name)
		{
			if (name == null) return null;
			AnimationState s = _states.Find(x => x.name == name);
			if (s == null)
			{
				AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip { _name = name };
				_states.Add(s = new AnimationState { name = name, clip = c });
			}
			return s;
		}

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = State(animation);
			if (s == null) return false;
			foreach (AnimationState o in _states) if (o != s) o._playing = false;
			s._playing = true;
			StandInPlayer.AddAnimation(this);
			return true;
		}

		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			// When another state is playing and the mode is not PlayNow, the state is only
			// returned and never started later, unlike Unity, which plays it once the current
			// animation ends.
			if (queue == QueueMode.PlayNow || !isPlaying) Play(animation);
			return State(animation);
		}

		/// <summary>
		/// The state switches at once and fadeLength is ignored, unlike Unity, which blends over
		/// that time.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Rewind(string name) { State(name).time = 0f; }
		public void Sample() { }
		public void Stop() { foreach (AnimationState s in _states) { s._playing = false; s.time = 0f; } }
		public bool IsPlaying(string name) { AnimationState s = _states.Find(x => x.name == name); return s != null && s._playing; }
		public int GetClipCount() { return _states.Count; }
		internal bool isPlaying { get { return _states.Exists(s => s._playing); } }
		public IEnumerator GetEnumerator() { return _states.ToArray().GetEnumerator(); }

		internal void Step(float dt)
		{
			if (!Alive) { StandInPlayer.RemoveAnimation(this); return; }
			foreach (AnimationState s in _states.ToArray())
			{
				if (!s._playing) continue;
				float from = s.time;
				s.time += dt * s.speed;
				if (s.clip != null && s.clip._events != null)
					foreach (AnimationEvent e in s.clip._events)
						if (e.time >= from && e.time < s.time)
							StandInPlayer.SendMessage(_go, e.functionName, e.intParameter, true, false);
				WrapMode w = s.clip != null ? s.clip.wrapMode : WrapMode.Default;
				if (s.time >= s.length && w != WrapMode.Loop && w != WrapMode.PingPong && w != WrapMode.ClampForever) { s._playing = false; s.time = 0f; }
			}
			if (!isPlaying) StandInPlayer.RemoveAnimation(this);
		}

		internal override void CopyEngineState(Component src)
		{
			base.CopyEngineState(src);
			var a = (Animation)src;
			clip = a.clip; playAutomatically = a.playAutomatically;
			_states = a._states.ConvertAll(s => new AnimationState { name = s.name, clip = s.clip, speed = s.speed });
		}
	}

	// no particles are simulated off-device
	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position { get; set; }
			public Vector3 velocity { get; set; }
			public float lifetime { get; set; }
			public float startLifetime { get; set; }
		}

		bool _playing;

		public bool loop { get; set; }
		public float duration { get; set; } = 1f;
		public float time { get { return 0f; } }
		public float emissionRate { get; set; } = 10f;
		public int particleCount { get { return 0; } }
		public bool isPlaying { get { return _playing; } }

		public void Play() { _playing = true; }
		public void Stop() { _playing = false; }
		public void Emit(int count) { }
		public int GetParticles(Particle[] particles) { return 0; }
		public void SetParticles(Particle[] particles, int size) { }

		internal override void CopyEngineState(Component src)
		{
			var p = (ParticleSystem)src;
			loop = p.loop; duration = p.duration; emissionRate = p.emissionRate;
		}
	}
}
