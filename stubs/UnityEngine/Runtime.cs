// Stand-in for Unity's player loop: messages by name, frames, Invoke, coroutines, prefabs and scene
// loads through builders that the host registers. The public members are the host's, not Unity's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Runtime
	{
		internal class Pending
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public bool stopped, endOfFrame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool building;
		internal static int frameCount, touchFrame = -1;
		internal static string pendingScene;

		public static string SceneName { get; private set; }

		/// <summary>The live objects of the current scene, not those kept across loads.</summary>
		public static IEnumerable<GameObject> SceneObjects
		{
			get { return objects.Where(g => !Root(g).kept).ToList(); }
		}

		public static void RegisterScene(string name, Action builder)
		{
			builders[name] = builder;
		}

		/// <summary>Takes a template out of the scene: it gets no messages and Find does not see it.</summary>
		public static GameObject MakePrefab(GameObject template)
		{
			objects.Remove(template);
			template.prefab = true;
			foreach (Transform child in template.transform)
			{
				MakePrefab(child.gameObject);
			}
			return template;
		}

		/// <summary>One touch that begins on the next frame.</summary>
		public static void Tap()
		{
			touchFrame = frameCount + 1;
		}

		/// <summary>Starts afresh, as a new launch of the app: no objects, no prefs, no time.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
			{
				Kill(g);
			}
			invokes.Clear();
			routines.Clear();
			doomed.Clear();
			Physics2D.touching.Clear();
			PlayerPrefs.DeleteAll();
			pendingScene = SceneName = null;
			Time.time = 0;
			Time.timeScale = 1;
		}

		public static void Frame()
		{
			frameCount++;
			Time.time += Time.deltaTime;
			StartFresh();
			// Physics steps once a frame here, by the frame's deltaTime, while Unity steps it at
			// fixed intervals that can run zero or several times in one frame.
			Physics2D.Step();
			Each("Update");
			foreach (Pending p in invokes.Where(p => p.time <= Time.time).ToList())
			{
				invokes.Remove(p);
				if (p.owner)
				{
					Send(p.owner, p.method);
				}
			}
			// Any yield but WaitForEndOfFrame, WaitForSeconds included, resumes on the next frame
			// here, whereas Unity holds a WaitForSeconds routine until its time has passed.
			Resume(r => !r.endOfFrame && r.frame < frameCount);
			Each("LateUpdate");
			Resume(r => r.endOfFrame);
			foreach (Object o in doomed.ToList())
			{
				Kill(o);
			}
			doomed.Clear();
			if (pendingScene != null)
			{
				Load(pendingScene);
				StartFresh();
			}
		}

		/// <summary>Start for each behaviour that has not had it, so a loaded scene has started before input reaches it.</summary>
		static void StartFresh()
		{
			List<MonoBehaviour> fresh;
			while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
			{
				foreach (MonoBehaviour b in fresh)
				{
					b.started = true;
					if (b && b.gameObject.activeInHierarchy)
					{
						Send(b, "Start");
					}
				}
			}
		}

		static void Load(string name)
		{
			pendingScene = null;
			foreach (GameObject g in SceneObjects)
			{
				Kill(g);
			}
			SceneName = name;
			building = true;
			try
			{
				// A scene name with no registered builder throws KeyNotFoundException out of Frame
				// here, while Unity's LoadScene logs an error and loads nothing.
				builders[name]();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject g in objects.ToList())
			{
				if (g.activeInHierarchy)
				{
					g.GetComponents<MonoBehaviour>().ForEach(Wake);
				}
			}
		}

		static GameObject Root(GameObject g)
		{
			return g.transform.parent == null ? g : Root(g.transform.parent.gameObject);
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.awoken).ToList();
		}

		/// <summary>A message to each started behaviour that is still live and active when its turn comes.</summary>
		static void Each(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started && b && b.gameObject.activeInHierarchy)
				{
					Send(b, message);
				}
			}
		}

		static void Resume(Func<Routine, bool> which)
		{
			foreach (Routine r in routines.Where(which).ToList())
			{
				if (r.owner && r.owner.gameObject.activeInHierarchy)
				{
					Step(r);
				}
				else
				{
					routines.Remove(r);
				}
			}
		}

		internal static void Step(Routine r)
		{
			if (!routines.Contains(r))
			{
				routines.Add(r);
			}
			bool more = false;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
			}
			r.frame = frameCount;
			r.endOfFrame = r.body.Current is WaitForEndOfFrame;
			if (!more || r.stopped)
			{
				routines.Remove(r);
			}
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b && !b.enabledNow && b.gameObject.activeInHierarchy)
			{
				b.enabledNow = true;
				Send(b, "OnEnable");
			}
		}

		internal static void Activate(GameObject g, bool on)
		{
			foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
			{
				if (on)
				{
					Wake(b);
				}
				else
				{
					Disable(b);
				}
			}
			foreach (Transform child in g.transform)
			{
				if (child.gameObject.activeSelf)
				{
					Activate(child.gameObject, on);
				}
			}
		}

		static void Disable(MonoBehaviour b)
		{
			if (b.enabledNow)
			{
				b.enabledNow = false;
				Send(b, "OnDisable");
			}
		}

		/// <summary>
		/// Killing sends OnDisable but never OnDestroy, unlike Unity, which calls OnDestroy on each
		/// behaviour it destroys.
		/// </summary>
		internal static void Kill(Object o)
		{
			if (!o)
			{
				return;
			}
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform)
				{
					Kill(child.gameObject);
				}
				g.GetComponents<Component>().ForEach(Kill);
				g.transform.SetParent(null);
				objects.Remove(g);
			}
			else if (o is Component)
			{
				((Component)o).gameObject.components.Remove((Component)o);
				if (o is MonoBehaviour b)
				{
					Disable(b);
				}
			}
			o.destroyed = true;
		}

		internal static GameObject Clone(GameObject original, Vector3? position)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			foreach (Object made in map.Values)
			{
				for (Type t = made.GetType(); t != typeof(Component) && t != typeof(GameObject); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.GetValue(made) is Object inner && map.TryGetValue(inner, out Object mapped))
						{
							f.SetValue(made, mapped);
						}
					}
				}
			}
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
			}
			if (!building && copy.activeInHierarchy)
			{
				Activate(copy, true);
			}
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			copy.transform.SetParent(parent);
			copy.transform.localPosition = original.transform.localPosition;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components.Skip(1))
			{
				Component made = (Component)c.Copy();
				if (made is MonoBehaviour b)
				{
					b.awoken = b.enabledNow = b.started = false;
				}
				map[c] = copy.Attach(made);
			}
			foreach (Transform child in original.transform)
			{
				CopyTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		/// <summary>Calls a message by name, private ones and those of base classes included; an exception is printed and play goes on.</summary>
		internal static void Send(MonoBehaviour target, string name, params object[] args)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
				}
				methods[(type, name)] = method;
			}
			if (method == null)
			{
				return;
			}
			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[parameters.Length];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = i < args.Length ? args[i] : parameters[i].HasDefaultValue ? parameters[i].DefaultValue : null;
			}
			try
			{
				method.Invoke(target, values);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
			{
				e = e.InnerException;
			}
			Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
		}
	}
}
