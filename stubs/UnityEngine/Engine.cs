// Stand-in for the Unity engine, written for this project: the engine's frame step, level
// loading and quitting, with the few members that the host (player/) needs to drive them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }

		// Frame time since the host started; AudioSource measures its clips by it.
		internal static float s_now;

		internal static void Advance(float _dt)
		{
			deltaTime = _dt;
			s_now += _dt;
		}
	}

	public static class Application
	{
		static readonly Dictionary<int, Action> s_levels = new Dictionary<int, Action>();

		public static int loadedLevel { get; private set; }

		// Set by Quit; the host stops when it reads it.
		public static bool quitRequested { get; private set; }

		public static void RegisterLevel(int _level, Action _build)
		{
			s_levels[_level] = _build;
		}

		public static void LoadLevel(int _level)
		{
			GameObject.s_all.Clear();
			loadedLevel = _level;
			s_levels[_level]();
		}

		public static void Quit()
		{
			quitRequested = true;
		}

		// One frame: Start on each behaviour of an active object that has not started yet, then
		// Update on every started behaviour of an active object.
		public static void RunFrame(float _dt)
		{
			Time.Advance(_dt);
			GameObject[] all = GameObject.s_all.ToArray();
			foreach (MonoBehaviour mb in Active(all))
			{
				if (!mb.m_started)
				{
					mb.m_started = true;
					Call(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in Active(all))
			{
				if (mb.m_started)
					Call(mb, "Update");
			}
		}

		static IEnumerable<MonoBehaviour> Active(GameObject[] _all)
		{
			foreach (GameObject go in _all)
			{
				foreach (Component c in go.m_components)
				{
					if (go.activeSelf && c is MonoBehaviour mb)
						yield return mb;
				}
			}
		}

		static void Call(MonoBehaviour _mb, string _method)
		{
			MethodInfo m = _mb.GetType().GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(_mb, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
