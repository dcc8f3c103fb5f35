/*
 * Stand-in for the game engine (not the engine itself): rendering, sound and animation kept as
 * state only. Nothing is drawn or played; the host may read what the scripts set.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Always gives a new shader with the asked name, unlike Unity, which gives null when no
		/// shader of that name is found.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector4> _values = new Dictionary<string, Vector4>();
		readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : "Material"; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			_floats = new Dictionary<string, float>(source._floats);
			_values = new Dictionary<string, Vector4>(source._values);
			_offsets = new Dictionary<string, Vector2>(source._offsets);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public float GetFloat(string n) { return _floats.TryGetValue(n, out float v) ? v : 0f; }
		public void SetFloat(string n, float value) { _floats[n] = value; }
		public Vector4 GetVector(string n) { return _values.TryGetValue(n, out Vector4 v) ? v : Vector4.zero; }
		public void SetVector(string n, Vector4 value) { _values[n] = value; }
		public Color GetColor(string n) { return GetVector(n); }
		public void SetColor(string n, Color value) { _values[n] = value; }
		public Vector2 GetTextureOffset(string n) { return _offsets.TryGetValue(n, out Vector2 v) ? v : Vector2.zero; }
		public void SetTextureOffset(string n, Vector2 offset) { _offsets[n] = offset; }
		/// <summary>The name and the values set on it.</summary>
		public override string ToString()
		{
			var set = _floats.Select(p => p.Key + " = " + p.Value.ToString(CultureInfo.InvariantCulture)).Concat(_values.Select(p => p.Key + " = " + p.Value))
				.Concat(_offsets.Select(p => p.Key + " offset = " + p.Value));
			return name + " { " + string.Join(", ", set) + " }";
		}
	}

	public class Mesh : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
		public Vector3[] vertices = new Vector3[0];
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) return;
			var b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Renderer : Component
	{
		bool _ownMaterial;
		Material _material;
		public bool enabled = true;

		public Material sharedMaterial { get { return _material; } set { _material = value; _ownMaterial = false; } }
		/// <summary>This renderer's own copy of its material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (!_ownMaterial)
				{
					_material = _material != null ? new Material(_material) : new Material((Shader)null);
					_ownMaterial = true;
				}
				return _material;
			}
			set { _material = value; _ownMaterial = true; }
		}
		public Material[] materials { get { return new[] { material }; } set { if (value.Length > 0) material = value[0]; } }
		internal override void OnCloned() { _ownMaterial = false; }

		/// <summary>World bounds of the object's mesh, or of a unit cube.</summary>
		public Bounds bounds
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				Bounds local = f != null && f.sharedMesh != null ? f.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				Matrix4x4 m = transform.localToWorldMatrix;
				var b = new Bounds(m.MultiplyPoint3x4(local.center), Vector3.zero);
				for (int i = 0; i < 8; i++)
				{
					Vector3 e = local.extents;
					b.Encapsulate(m.MultiplyPoint3x4(local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
				}
				return b;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
		public float startWidth = 1f, endWidth;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] _positions = new Vector3[2];
		public float startWidth = 1f, endWidth = 1f;
		public void SetPosition(int index, Vector3 position) { _positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class TextMesh : Component
	{
		string _text = "";
		public string text
		{
			get { return _text; }
			set
			{
				if (_text == value) return;
				_text = value;
				if (gameObject.live) Host.TextChanged?.Invoke(this);
			}
		}
		public Color color = Color.white;
	}

	public enum LightType { Spot, Directional, Point }

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public float range = 10f;
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public float startSpeed = 5f;
		public float startLifetime = 5f;
		public bool isPlaying = true;
		public int particleCount;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { particleCount = 0; }
		/// <summary>
		/// Only raises the count here; Unity also emits the particles.
		/// </summary>
		public void Emit(int count) { particleCount += count; }
	}

	public class Camera : Behaviour
	{
		bool _custom;
		Matrix4x4 _projection;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float aspect = 16f / 9f;
		public float depth;

		/// <summary>As set, or a perspective matrix from the field of view, aspect and clip planes.</summary>
		public Matrix4x4 projectionMatrix
		{
			get { return _custom ? _projection : Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane); }
			set { _projection = value; _custom = true; }
		}

		public static Camera main
		{
			get
			{
				// Takes the camera of the first object tagged MainCamera, enabled or not, while
				// Unity gives the first enabled camera with that tag.
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}
	}

	public static class GL
	{
		/// <summary>The plugin events issued so far, in order; nothing receives them.</summary>
		public static readonly List<int> IssuedPluginEvents = new List<int>();
		public static void IssuePluginEvent(int eventID) { IssuedPluginEvents.Add(eventID); }
	}

	public static class RenderSettings
	{
		public static bool fog;
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Both overloads do nothing here, unlike Unity, which plays the clip once.
		/// </summary>
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Always marks the animation as playing and returns true, unlike Unity, which returns
		/// false when there is no clip to play.
		/// </summary>
		public bool Play() { isPlaying = true; return true; }
		/// <summary>
		/// The name is ignored here, while Unity plays the clip of that name.
		/// </summary>
		public bool Play(string animation) { return Play(); }
		public void Stop() { isPlaying = false; }
	}
}
