// Stand-in for Unity (UnityEngine): the camera, colliders, renderers, animation, sound and the
// asset holders, with only the members that the game's scripts use. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class Texture : Object { }
	public class Font : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class Renderer : Component
	{
		Material shared;
		public Material material { get { return shared ?? (shared = new Material()); } }
		internal override void Cloned() { shared = null; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class LineRenderer : Renderer
	{
		internal Vector3[] points = new Vector3[0];
		public void SetVertexCount(int count) { Array.Resize(ref points, count); }
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
		internal override void Cloned() { points = (Vector3[])points.Clone(); }
	}

	public class AnimationState
	{
		public float speed = 1, time, length = 1;
	}

	// Like Unity's legacy Animation, the clip the scene gave it plays again each time its object becomes active.
	public class Animation : Component
	{
		internal string clip, first;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				// Any name gets a state made on first use here, while Unity gives null for a clip
				// the Animation lacks.
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		public bool Play(string name) { if (Engine.loading) first = name; clip = name; return true; }
		public void CrossFade(string name) { clip = name; }
		public bool IsPlaying(string name) { return clip == name; }
		internal override void Cloned() { states = new Dictionary<string, AnimationState>(); }
	}

	// Sound runs on unscaled time, as in Unity: a paused game does not stop it.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool playOnAwake, loop;
		public float spatialBlend, minDistance, maxDistance;
		float level = 1;
		double startedAt = -1;

		public float volume { get { return level; } set { level = Math.Clamp(value, 0, 1); } }
		/// <summary>
		/// loop is ignored here: a source plays one clip length after Play, while Unity keeps a
		/// looping source playing.
		/// </summary>
		public bool isPlaying { get { return startedAt >= 0 && clip != null && Engine.realTime - startedAt < clip.length; } }
		public void Play() { startedAt = Engine.realTime; }
		public void Pause() { startedAt = -1; }
		public void Stop() { startedAt = -1; }
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;
		internal abstract Vector3 centre { get; }
		internal abstract Vector3 half { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = new Vector3(1, 1, 1);
		/// <summary>
		/// This box follows the transform's position only; Unity's BoxCollider also turns and
		/// scales with it.
		/// </summary>
		internal override Vector3 centre { get { return transform.position + center; } }
		internal override Vector3 half { get { return size * 0.5f; } }
	}

	// A plain pinhole camera on its transform's axes; Engine holds the screen size and focal length.
	public class Camera : Component
	{
		internal static Camera mainCam;
		public static Camera main { get { return mainCam ? mainCam : null; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Transform t = transform;
			Vector3 d = p - t.position;
			float depth = Vector3.Dot(d, t.forward);
			return new Vector3(Engine.ScreenWidth / 2f + Engine.Focal * Vector3.Dot(d, t.right) / depth,
				Engine.ScreenHeight / 2f + Engine.Focal * Vector3.Dot(d, t.up) / depth, depth);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Transform t = transform;
			return t.position + t.forward * s.z + t.right * ((s.x - Engine.ScreenWidth / 2f) * s.z / Engine.Focal)
				+ t.up * ((s.y - Engine.ScreenHeight / 2f) * s.z / Engine.Focal);
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			s.z = 1;
			return new Ray { origin = transform.position, direction = Vector3.Normalize(ScreenToWorldPoint(s) - transform.position) };
		}
	}

	public static class Physics
	{
		// The nearest active collider that the ray enters within the distance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			foreach (Collider c in Engine.Colliders())
			{
				float enter = Enter(ray, c.centre - c.half, c.centre + c.half);
				if (enter >= 0 && enter <= best)
				{
					best = enter;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}

		static float Enter(Ray ray, Vector3 min, Vector3 max)
		{
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return -1;
					continue;
				}
				float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			// A ray starting inside a box hits it at 0 here; Unity's Raycast misses a collider
			// containing the origin.
			return near <= far ? near : -1;
		}

		internal static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = a.centre - b.centre, h = a.half + b.half;
			return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y && Math.Abs(d.z) <= h.z;
		}
	}
}
