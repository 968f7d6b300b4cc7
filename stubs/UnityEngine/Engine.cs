// Stand-in for Unity's engine API (not Unity's code): the engine's own loop, run a frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<GameObject, double>> destroys = new List<KeyValuePair<GameObject, double>>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static double clock;

		// Live objects in creation order.
		public static IEnumerable<GameObject> Objects
		{
			get { return objects.ToArray(); }
		}

		// Start once before the first Update, Update in creation order, animations, physics,
		// triggers, due Destroys, then mouse-up is cleared.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			clock += deltaTime;
			for (int i = 0; i < scripts.Count; i++)
			{
				MonoBehaviour script = scripts[i];
				if (script.started || !script.Live) continue;
				script.started = true;
				script.Call("Start");
			}
			foreach (MonoBehaviour script in scripts.ToArray())
			{
				if (script.started && script.Live) script.Call("Update");
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeSelf) continue;
				foreach (Component component in go.components.ToArray())
				{
					if (component is Animation animation) animation.Advance(deltaTime);
					if (component is Rigidbody body) body.Step(deltaTime);
				}
			}
			Triggers();
			foreach (KeyValuePair<GameObject, double> due in destroys.ToArray())
			{
				if (due.Value > clock + 1e-6) continue;
				destroys.Remove(due);
				DestroyNow(due.Key);
			}
			Input.EndFrame();
		}

		internal static void ScheduleDestroy(GameObject obj, float t)
		{
			destroys.Add(new KeyValuePair<GameObject, double>(obj, clock + t));
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform)
			{
				DestroyNow(child.gameObject);
			}
			go.destroyed = true;
			go.transform.SetParentLocal(null);
			objects.Remove(go);
			scripts.RemoveAll(s => s.gameObject == go);
		}

		internal static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in objects)
			{
				if (!go.activeSelf) continue;
				Collider collider = go.GetComponent<Collider>();
				if (collider != null && collider.enabled) yield return collider;
			}
		}

		// OnTriggerEnter goes to both objects on the first frame their boxes overlap.
		static void Triggers()
		{
			List<Collider> all = new List<Collider>(Colliders());
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in all)
			{
				if (!a.isTrigger) continue;
				foreach (Collider b in all)
				{
					// Unlike Unity, which sends trigger messages only when one of the two objects
					// has a Rigidbody, any enabled collider overlapping a trigger counts here, and
					// OnTriggerStay and OnTriggerExit are never sent.
					if (b == a || (b.isTrigger && b.id < a.id) || !a.Overlaps(b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Send(a.gameObject, b);
					Send(b.gameObject, a);
				}
			}
			touching = now;
		}

		static void Send(GameObject go, Collider other)
		{
			foreach (Component component in go.components.ToArray())
			{
				if (component is MonoBehaviour script && script.Live) script.Call("OnTriggerEnter", other);
			}
		}

		// Empties the world for a new scene.
		public static void Reset()
		{
			objects.Clear();
			scripts.Clear();
			destroys.Clear();
			touching.Clear();
			clock = 0;
			Time.deltaTime = 0;
			Input.Reset();
		}
	}
}
