// Stand-in for Unity's engine: renderers, materials, animation, sound, particles and gizmos.
// Nothing is drawn: the host reads what they hold.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;

		public Material()
		{
		}

		public Material(Material source)
		{
			color = source.color;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		Material own;

		// the renderer's own copy of its shared material
		public Material material
		{
			get { return own ?? (own = new Material(sharedMaterial)); }
			set { own = value; }
		}

		// enabled and inside the camera's view
		public bool isVisible { get { return enabled && Host.view.Contains(transform.position); } }

		internal override Component copy()
		{
			Renderer r = (Renderer)base.copy();
			r.own = own == null ? null : new Material(own);
			return r;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		internal override Component copy()
		{
			Animator a = (Animator)base.copy();
			a.bools = new Dictionary<string, bool>(bools);
			return a;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			if (enabled && clip != null)
			{
				Host.played.Add(clip.name);
			}
		}
	}

	public class ParticleSystem : Component
	{
		public float duration = 1;
		float started = Time.time;

		public bool IsAlive()
		{
			return Time.time - started < duration;
		}

		internal override Component copy()
		{
			ParticleSystem p = (ParticleSystem)base.copy();
			p.started = Time.time;
			return p;
		}
	}

	// the editor's drawing: nothing to draw here
	public static class Gizmos
	{
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}
}
