// Stand-in for the Unity engine (not Unity's code): objects and components, found through the
// scene list that Engine keeps. Destroy takes an object out of the scene at once.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// A component or other Object passed here is left as it is, unlike Unity, which destroys
		/// components too and waits until the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				Engine.objects.Remove(go);
			}
		}
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}
}
