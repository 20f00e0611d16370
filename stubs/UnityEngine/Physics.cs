// Stand-in for the Unity engine's physics on the radar plane: sphere colliders, rigidbodies,
// Physics.RaycastAll against enabled colliders, and trigger enter/stay/exit each frame between
// overlapping colliders where one is a trigger and one side has a Rigidbody. Audio is here too:
// an AudioSource remembers what it played.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }

		internal virtual Vector3 Center { get { return transform.position; } }
		internal virtual float Radius { get { return 0f; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;

		internal override Vector3 Center { get { return transform.position + Vector3.Scale(transform.lossyScale, center); } }

		internal override float Radius
		{
			get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public float distance { get; internal set; }
		public Vector3 point { get; internal set; }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			return Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return RaycastAll(origin, direction, float.PositiveInfinity); }

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			Vector3 d = direction.normalized;
			var hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				Vector3 oc = c.Center - origin;
				float r = c.Radius, along = Vector3.Dot(oc, d);
				float dist2 = oc.sqrMagnitude - along * along;
				if (dist2 > r * r) continue;
				float t = along - (float)Math.Sqrt(r * r - dist2);
				// A ray that starts inside a sphere counts as a hit at distance 0 in this stub,
				// unlike Unity, whose raycasts do not detect a collider that contains the origin.
				if (t < 0) t = along + (float)Math.Sqrt(r * r - dist2) >= 0 ? 0 : -1;
				if (t < 0 || t > maxDistance) continue;
				hits.Add(new RaycastHit { collider = c, distance = t, point = origin + d * t });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		internal static void Step()
		{
			List<Collider> cols = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
					if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
					float r = a.Radius + b.Radius;
					if ((a.Center - b.Center).sqrMagnitude <= r * r) now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
				}
			foreach (var p in now) Notify(p, contacts.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in contacts.ToArray())
				if (!now.Contains(p) && p.Item1 && p.Item2) Notify(p, "OnTriggerExit");
			contacts = now;
		}

		static void Notify((Collider, Collider) p, string message)
		{
			foreach (MonoBehaviour m in p.Item1.gameObject.GetComponents<MonoBehaviour>()) if (p.Item2) Engine.Send(m, message, p.Item2, false);
			foreach (MonoBehaviour m in p.Item2.gameObject.GetComponents<MonoBehaviour>()) if (p.Item1) Engine.Send(m, message, p.Item1, false);
		}

		internal static void Reset() { contacts.Clear(); }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, mute;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// isPlaying stays true until Stop is called, unlike Unity, where it turns false once a
			// clip that does not loop has ended.
			isPlaying = clip != null;
			if (clip != null) Engine.Played.Add(clip.name + (volume == 0f || mute ? " (silent)" : ""));
		}

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }

		public void PlayOneShot(AudioClip c, float volumeScale)
		{
			if (c != null) Engine.Played.Add(c.name + (volume * volumeScale == 0f || mute ? " (silent)" : ""));
		}
	}
}
