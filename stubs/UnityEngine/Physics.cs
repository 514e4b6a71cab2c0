// Stand-in for Unity's 2D physics, plain: gravity on Rigidbody2D, trigger enters between boxes,
// and a downward raycast. No collision response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public float gravityScale = 1;
		public bool isKinematic;
		internal float fallSpeed;
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal bool Holds(float x, float y)
		{
			Vector3 p = transform.position;
			return System.Math.Abs(x - p.x) < size.x / 2 && System.Math.Abs(y - p.y) < size.y / 2;
		}

		internal bool Overlaps(BoxCollider2D other)
		{
			Vector3 p = transform.position, q = other.transform.position;
			return System.Math.Abs(p.x - q.x) < (size.x + other.size.x) / 2 && System.Math.Abs(p.y - q.y) < (size.y + other.size.y) / 2;
		}
	}

	/// <summary>
	/// Collision2D has no members in this stub, unlike Unity's, which carries the other collider,
	/// its rigidbody and the contact points.
	/// </summary>
	public class Collision2D
	{
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
	}

	public static class Physics2D
	{
		internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static List<BoxCollider2D> Boxes()
		{
			return Runtime.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<BoxCollider2D>()).Where(b => b).ToList();
		}

		/// <summary>Downward only: the nearest box below the origin; boxes that hold the origin are skipped.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			RaycastHit2D hit = new RaycastHit2D();
			foreach (BoxCollider2D box in Boxes())
			{
				float top = box.transform.position.y + box.size.y / 2;
				if (top < origin.y && box.Holds(origin.x, top - 0.001f) && (hit.collider == null || top > hit.point.y))
				{
					hit.collider = box;
					hit.point = new Vector2(origin.x, top);
				}
			}
			return hit;
		}

		internal static void Step()
		{
			List<BoxCollider2D> boxes = Boxes();
			foreach (BoxCollider2D a in boxes)
			{
				Rigidbody2D body = a.GetComponent<Rigidbody2D>();
				if (!body)
				{
					continue;
				}
				if (body.isKinematic)
				{
					body.fallSpeed = 0;
				}
				else
				{
					body.fallSpeed += 9.81f * body.gravityScale * Time.deltaTime;
					a.transform.position = a.transform.position - new Vector3(0, body.fallSpeed * Time.deltaTime, 0);
				}
				foreach (BoxCollider2D b in boxes)
				{
					if (b == a || !a || !b || !(a.isTrigger || b.isTrigger))
					{
						continue;
					}
					if (!a.Overlaps(b))
					{
						// Ending an overlap only forgets the pair here, while Unity also sends
						// OnTriggerExit2D.
						touching.Remove((a, b));
						touching.Remove((b, a));
					}
					else if (touching.Add((a, b)) && touching.Add((b, a)))
					{
						a.gameObject.SendMessage("OnTriggerEnter2D", b);
						b.gameObject.SendMessage("OnTriggerEnter2D", a);
					}
				}
			}
		}
	}
}
