// Stand-in for Unity's engine: 2D colliders, bodies and queries. Boxes are not rotated; a body with
// gravity falls and, with its collider on, comes to rest on the first enabled collider below it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		internal virtual Rect box { get { return new Rect(transform.position.x, transform.position.y, 0, 0); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override Rect box
		{
			get
			{
				Vector3 p = transform.position;
				// The box ignores the transform's scale and rotation, unlike Unity, whose
				// BoxCollider2D scales and rotates with its transform.
				return new Rect(p.x - size.x / 2, p.y - size.y / 2, size.x, size.y);
			}
		}
	}

	public class Rigidbody2D : Component
	{
		public float gravityScale = 1;
		public Vector2 velocity;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		const float gravity = 9.81f;
		const float touch = 0.001f;

		static IEnumerable<Collider2D> colliders()
		{
			return Host.live.SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled && !c.gone).ToList();
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
		{
			return colliders().Where(c =>
			{
				Rect b = c.box;
				float dx = point.x - Math.Clamp(point.x, b.x, b.x + b.width);
				float dy = point.y - Math.Clamp(point.y, b.y, b.y + b.height);
				return dx * dx + dy * dy <= radius * radius;
			}).ToArray();
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
			float dx = direction.x / length, dy = direction.y / length;
			// Only collider is set on a hit; point, normal and distance keep default values,
			// unlike Unity, which fills them in.
			RaycastHit2D hit = new RaycastHit2D();
			float nearest = distance;
			foreach (Collider2D c in colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
			{
				Rect b = c.box;
				float near = 0, far = float.PositiveInfinity;
				if (slab(origin.x, dx, b.x, b.x + b.width, ref near, ref far)
					&& slab(origin.y, dy, b.y, b.y + b.height, ref near, ref far) && near <= nearest)
				{
					nearest = near;
					hit.collider = c;
				}
			}
			return hit;
		}

		// narrows [near, far] to where the ray lies between min and max on one axis
		static bool slab(float origin, float direction, float min, float max, ref float near, ref float far)
		{
			if (direction == 0)
			{
				return origin >= min && origin <= max;
			}
			float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}

		// one frame of falling, the lowest bodies first
		internal static void step(float dt)
		{
			List<Collider2D> all = colliders().ToList();
			foreach (Rigidbody2D body in Host.live.SelectMany(g => g.components).OfType<Rigidbody2D>()
				.Where(b => !b.gone && b.gravityScale != 0).OrderBy(b => b.transform.position.y).ToList())
			{
				Collider2D own = body.collider2D;
				Vector2 v = body.velocity;
				v.y -= gravity * body.gravityScale * dt;
				Vector3 p = body.transform.position + (Vector3)v * dt;
				if (own != null && own.enabled)
				{
					Rect b = own.box;
					float floor = float.NegativeInfinity;
					foreach (Collider2D c in all)
					{
						Rect o = c.box;
						if (c != own && o.x < b.x + b.width - touch && o.x + o.width > b.x + touch && o.y + o.height <= b.y + touch)
						{
							floor = Math.Max(floor, o.y + o.height);
						}
					}
					// Bodies with an enabled collider lose their horizontal motion here, while
					// Unity moves them by velocity.x.
					p.x = body.transform.position.x;
					if (p.y - b.height / 2 <= floor)
					{
						p.y = floor + b.height / 2;
						v = new Vector2(0, 0);
					}
				}
				body.transform.position = p;
				body.velocity = v;
			}
		}
	}
}
