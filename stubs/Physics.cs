// Unity 的替身（射线、包围盒、碰撞体与 Physics）：没有物理引擎，只按轴对齐包围盒求射线命中、鼠标悬停和触发器接触；只含用到的成员，其余略去
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint (float distance) => origin + direction * distance;
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds (Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents => size * 0.5f;
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
		public bool Intersects (Bounds b) => min.x <= b.max.x && b.min.x <= max.x && min.y <= b.max.y && b.min.y <= max.y && min.z <= b.max.z && b.min.z <= max.z;
		public bool IntersectRay (Ray ray, out float distance)
		{
			float near = 0, far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++) {
				if (d[i] == 0) {
					if (o[i] < lo[i] || o[i] > hi[i]) near = far + 1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			distance = near;
			return near <= far;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public virtual Bounds bounds => new Bounds (transform.position, transform.lossyScale);
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public override Bounds bounds => new Bounds (transform.position, Vector3.Scale (size, transform.lossyScale));
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public override Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				float d = 2 * radius * Math.Max (Math.Abs (s.x), Math.Max (Math.Abs (s.y), Math.Abs (s.z)));
				return new Bounds (transform.position, new Vector3 (d, d, d));
			}
		}
	}

	public struct LayerMask
	{
		// 项目设置里的层：Unity 内置的几层，再加本项目的 MapCube
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "MapCube" };
		public static int NameToLayer (string layerName) => Array.IndexOf (names, layerName);
		/// <summary>
		/// A name not in the list gives -1 and adds 1 &lt;&lt; -1, the sign bit, to the mask;
		/// Unity's GetMask skips names it does not know.
		/// </summary>
		public static int GetMask (params string[] layerNames) => layerNames.Sum (n => 1 << NameToLayer (n));
	}

	public static class Physics
	{
		static Collider over;
		static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)> ();

		static List<Collider> Live () => Object.FindObjectsOfType<Collider> ().Where (c => c.enabled).ToList ();
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Nearest (ray, maxDistance, c => (layerMask & 1 << c.gameObject.layer) != 0, out hitInfo);
		static bool Nearest (Ray ray, float maxDistance, Func<Collider, bool> wanted, out RaycastHit hit)
		{
			hit = default;
			foreach (var c in Live ())
				if (wanted (c) && c.bounds.IntersectRay (ray, out float d) && d <= maxDistance && (hit.collider is null || d < hit.distance))
					hit = new RaycastHit { collider = c, point = ray.GetPoint (d), distance = d };
			return !(hit.collider is null);
		}

		// 每帧 Update 之后：鼠标进出碰撞体，触发器接触的开始与结束
		internal static void Step ()
		{
			var cam = Camera.main;
			Collider now = null;
			if (cam && Nearest (cam.ScreenPointToRay (Input.mousePosition), float.PositiveInfinity, c => !c.isTrigger, out var hit)) now = hit.collider;
			if (now != over) {
				if (over) Engine.SendAll (over.gameObject, "OnMouseExit");
				if (now) Engine.SendAll (now.gameObject, "OnMouseEnter");
				over = now;
			}
			var live = Live ();
			var bounds = live.Select (c => c.bounds).ToArray ();
			var touching = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++) {
					Collider a = live[i], b = live[j];
					// Overlapping axis-aligned bounds decide trigger contact for any pair that
					// includes a trigger. Unity uses the true collider shapes and sends trigger
					// messages only when one of the pair also has a Rigidbody.
					if (!(a.isTrigger || b.isTrigger) || !bounds[i].Intersects (bounds[j])) continue;
					var pair = a.id < b.id ? (a, b) : (b, a);
					touching.Add (pair);
					if (contacts.Add (pair)) Tell (pair, "OnTriggerEnter");
				}
			// 碰撞体被销毁或停用的一对悄悄丢掉，如 Unity
			foreach (var pair in contacts.ToArray ()) if (!touching.Contains (pair)) {
				contacts.Remove (pair);
				if (live.Contains (pair.Item1) && live.Contains (pair.Item2)) Tell (pair, "OnTriggerExit");
			}
		}
		static void Tell ((Collider a, Collider b) pair, string message)
		{
			Engine.SendAll (pair.a.gameObject, message, pair.b);
			Engine.SendAll (pair.b.gameObject, message, pair.a);
		}
	}
}
