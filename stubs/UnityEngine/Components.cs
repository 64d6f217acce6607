// Stand-in for the Unity engine: renderers, materials, texts, GUI textures, audio, animation and particles.
// Art is blank: textures, meshes and clips are named placeholders (clips with a length).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object { }
	public class Texture2D : Texture {
		/// <summary>
		/// The size is dropped here, while Unity's Texture2D keeps its width and height.
		/// </summary>
		public Texture2D(int width, int height) { }
	}
	public class Mesh : Object { }

	public class Material : Object {
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1f, 1f);
		public Material() { colors["_Color"] = Color.white; }
		public Material(Material source) {
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale;
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : Color.black; }
		public void SetColor(string property, Color value) { colors[property] = value; }
		public Vector2 GetTextureOffset(string property) { return offsets.TryGetValue(property, out Vector2 v) ? v : Vector2.zero; }
		public void SetTextureOffset(string property, Vector2 value) { offsets[property] = value; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material[] shared = new Material[0];
		bool instanced;
		public Material sharedMaterial {
			get { return shared.Length > 0 ? shared[0] : null; }
			set { shared = new[] { value }; instanced = false; }
		}
		public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = (Material[])value.Clone(); instanced = false; } }
		// The first read of material or materials gives this renderer its own copies.
		public Material[] materials {
			get {
				if (!instanced) {
					for (int i = 0; i < shared.Length; i++) if (shared[i] != null) shared[i] = new Material(shared[i]);
					instanced = true;
				}
				return (Material[])shared.Clone();
			}
			set { shared = (Material[])value.Clone(); instanced = true; }
		}
		public Material material {
			get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
			set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; }
		}
		internal override Component CloneFor(GameObject owner) {
			Renderer r = (Renderer)base.CloneFor(owner);
			r.shared = (Material[])shared.Clone();
			return r;
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer {
		public Mesh sharedMesh;
	}
	public class LineRenderer : Renderer {
		internal Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		internal override Component CloneFor(GameObject owner) {
			LineRenderer l = (LineRenderer)base.CloneFor(owner);
			l.positions = (Vector3[])positions.Clone();
			return l;
		}
	}

	public class TextMesh : Component {
		public string text = "";
		public float characterSize = 1f;
		public Color color = Color.white;
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		// The screen rectangle: centred on the transform's viewport position, sized by its scale.
		public bool HitTest(Vector3 screenPosition) {
			Vector3 p = transform.position, s = transform.localScale;
			return MathF.Abs(screenPosition.x - p.x * Screen.width) <= s.x * Screen.width / 2f
				&& MathF.Abs(screenPosition.y - p.y * Screen.height) <= s.y * Screen.height / 2f;
		}
	}

	public class AudioClip : Object {
		public float length { get; set; }
	}
	public static class AudioListener {
		public static float volume = 1f;
	}
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		bool playing;
		float started;
		/// <summary>The clip this source played last, by Play or PlayOneShot.</summary>
		public AudioClip lastPlayed { get; private set; }
		public bool isPlaying {
			get {
				return playing && clip != null
					&& (loop || Time.realtimeSinceStartup - started < clip.length / MathF.Max(MathF.Abs(pitch), 0.01f));
			}
		}
		public void Play() { playing = true; started = Time.realtimeSinceStartup; lastPlayed = clip; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
		/// <summary>
		/// This stub plays nothing and ignores volumeScale; only lastPlayed changes. Unity plays
		/// the clip at the source volume times volumeScale.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastPlayed = clip; }
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object {
		public float length { get; set; }
		public WrapMode wrapMode;
	}
	public class AnimationState {
		public string name;
		public float length;
		public float time;
		public float speed = 1f;
		public float weight;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationClip clip;
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
		internal void Advance(float dt, WrapMode fallback) {
			time += speed * dt;
			WrapMode mode = wrapMode == WrapMode.Default ? fallback : wrapMode;
			if (mode == WrapMode.Loop && length > 0f) time = ((time % length) + length) % length;
			else if (mode == WrapMode.ClampForever) time = Mathf.Clamp(time, 0f, length);
			else if (time > length || time < 0f) { enabled = false; time = 0f; }
		}
	}
	public class Animation : Behaviour {
		List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;

		public void AddClip(AnimationClip clip, string name) {
			states.Add(new AnimationState { name = name, clip = clip, length = clip.length, wrapMode = clip.wrapMode, weight = 1f });
		}
		public AnimationState this[string name] {
			get { foreach (AnimationState s in states) if (s.name == name) return s; return null; }
		}
		public bool isPlaying { get { foreach (AnimationState s in states) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name) {
			AnimationState state = this[name];
			if (state == null) return false;
			foreach (AnimationState s in states) if (s != state && s.enabled) { s.enabled = false; s.time = 0f; }
			state.enabled = true;
			state.weight = 1f;
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		/// <summary>
		/// This stub switches at once as Play does and ignores fadeLength. Unity blends from the
		/// current clip over that time.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } }
		internal void Advance(float dt) {
			if (!started && playAutomatically && clip != null) Play();
			started = true;
			foreach (AnimationState s in states) if (s.enabled) s.Advance(dt, wrapMode);
		}
		bool started;
		internal override Component CloneFor(GameObject owner) {
			Animation a = (Animation)base.CloneFor(owner);
			a.states = new List<AnimationState>();
			foreach (AnimationState s in states) a.states.Add(s.Copy());
			a.started = false;
			return a;
		}
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
		public float startSpeed = 5f;
		public float startSize = 1f;
		public float startLifetime = 5f;
		public float duration = 5f;
		public bool loop = true;
		bool playing = true;
		float playStart = float.NaN, lastParticleDies;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; playStart = Time.time; }
		public void Play(bool withChildren) { Play(); }
		public void Stop() { playing = false; }
		public void Clear() { lastParticleDies = 0f; }
		/// <summary>
		/// No particles are created here; only the time the last one would die is moved. Unity
		/// spawns count particles.
		/// </summary>
		public void Emit(int count) { if (count > 0) lastParticleDies = Time.time + startLifetime; }
		public bool IsAlive() {
			if (float.IsNaN(playStart)) playStart = Time.time;
			bool emitting = playing && enableEmission && (loop || Time.time - playStart < duration);
			if (emitting) lastParticleDies = Time.time + startLifetime;
			return emitting || Time.time < lastParticleDies;
		}
	}
}
