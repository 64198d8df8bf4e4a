// Stand-in for the Unity engine (not Unity's code): the host's side. Engine holds the scene and runs
// its frames; Time, Input, Random and PlayerPrefs are the engine services the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Two bodies touch when they are closer than this on both x and z.
		/// </summary>
		public const float ContactSize = 1.5f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly HashSet<(Rigidbody, Rigidbody)> touching = new HashSet<(Rigidbody, Rigidbody)>();

		public static void Clear()
		{
			objects.Clear();
			touching.Clear();
			Input.axes.Clear();
		}

		/// <summary>
		/// Each frame: Start for scripts not yet started, then FixedUpdate, Update and LateUpdate of
		/// every live script, then OnCollisionEnter for contacts that begin.
		/// </summary>
		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				List<MonoBehaviour> scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
				foreach (MonoBehaviour script in scripts.Where(s => !s.started))
				{
					script.started = true;
					Send(script, "Start", null);
				}
				foreach (string message in new[] { "FixedUpdate", "Update", "LateUpdate" })
				{
					foreach (MonoBehaviour script in scripts)
					{
						Send(script, message, null);
					}
				}
				Touch();
			}
		}

		static void Send(MonoBehaviour script, string message, object argument)
		{
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && objects.Contains(script.gameObject))
			{
				method.Invoke(script, argument == null ? null : new[] { argument });
			}
		}

		static void Touch()
		{
			List<Rigidbody> bodies = objects.Select(o => o.rigidbody).Where(b => b != null).ToList();
			for (int i = 0; i < bodies.Count; i++)
			{
				for (int j = i + 1; j < bodies.Count; j++)
				{
					Vector3 a = bodies[i].transform.position;
					Vector3 b = bodies[j].transform.position;
					if (Math.Abs(a.x - b.x) >= ContactSize || Math.Abs(a.z - b.z) >= ContactSize)
					{
						touching.Remove((bodies[i], bodies[j]));
					}
					else if (touching.Add((bodies[i], bodies[j])))
					{
						Vector3 point = (a + b) * 0.5f;
						Collide(bodies[i].gameObject, bodies[j].transform, point);
						Collide(bodies[j].gameObject, bodies[i].transform, point);
					}
				}
			}
		}

		static void Collide(GameObject target, Transform other, Vector3 point)
		{
			Collision collision = new Collision { transform = other, contacts = new[] { new ContactPoint { point = point } } };
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
			{
				Send(script, "OnCollisionEnter", collision);
			}
		}
	}

	public static class Time
	{
		public static readonly float deltaTime = 0.02f;
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string axisName)
		{
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		/// <summary>
		/// The host's side: the value GetAxis gives from now on.
		/// </summary>
		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		public static float Range(float min, float max)
		{
			return min + (float)generator.NextDouble() * (max - min);
		}

		/// <summary>
		/// The upper bound is exclusive.
		/// </summary>
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	/// <summary>
	/// Kept as KEY=VALUE lines in the file PlayerPrefs.txt in the working directory.
	/// </summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";

		static Dictionary<string, string> Load()
		{
			if (!File.Exists(FileName))
			{
				return new Dictionary<string, string>();
			}
			return File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(kv => kv[0], kv => kv[1]);
		}

		public static int GetInt(string key)
		{
			string value;
			return Load().TryGetValue(key, out value) ? int.Parse(value) : 0;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, string> prefs = Load();
			prefs[key] = value.ToString();
			File.WriteAllLines(FileName, prefs.Select(kv => kv.Key + "=" + kv.Value));
		}
	}
}
