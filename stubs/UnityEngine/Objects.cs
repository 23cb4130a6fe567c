// Stand-in for the Unity engine, written for this project: the objects and components that the
// scripts in src/ use, with only the members they call.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		// As in Unity, an object reference tests true when it is set.
		public static implicit operator bool(Object _o)
		{
			return !ReferenceEquals(_o, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		// Set once the frame step has called Start.
		internal bool m_started;
	}

	public class Canvas : Component
	{
	}

	public class GameObject : Object
	{
		// Every object of the loaded level, in creation order.
		internal static readonly List<GameObject> s_all = new List<GameObject>();

		internal readonly List<Component> m_components = new List<Component>();

		public string tag = "Untagged";

		public bool activeSelf { get; private set; } = true;

		public GameObject()
		{
			s_all.Add(this);
		}

		public void SetActive(bool _b)
		{
			activeSelf = _b;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			m_components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in m_components)
			{
				if (c is T t)
					return t;
			}
			return null;
		}

		// As in Unity, only active objects are found.
		public static GameObject FindGameObjectWithTag(string _tag)
		{
			return s_all.Find(_go => _go.activeSelf && _go.tag == _tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string _tag)
		{
			return s_all.FindAll(_go => _go.activeSelf && _go.tag == _tag).ToArray();
		}
	}

	public class AudioClip : Object
	{
		public readonly float length;

		public AudioClip(float _length)
		{
			length = _length;
		}
	}

	public class AudioSource : Component
	{
		public float volume = 1f;
		public AudioClip clip;

		// Frame time at which the clip stops; it plays until then or until Stop.
		float m_end = float.NegativeInfinity;

		public bool isPlaying
		{
			get { return Time.s_now < m_end; }
		}

		public void Play()
		{
			m_end = Time.s_now + clip.length;
		}

		public void Stop()
		{
			m_end = float.NegativeInfinity;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Color color = Color.white;
	}

	public class Text : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
