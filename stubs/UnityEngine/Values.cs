// Stand-in for the Unity engine, written for this project: the value types and helpers that the
// scripts in src/ call.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float _x, float _y, float _z)
		{
			x = _x;
			y = _y;
			z = _z;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float _r, float _g, float _b) : this(_r, _g, _b, 1f)
		{
		}

		public Color(float _r, float _g, float _b, float _a)
		{
			r = _r;
			g = _g;
			b = _b;
			a = _a;
		}

		public static Color white
		{
			get { return new Color(1f, 1f, 1f); }
		}
	}

	public static class Mathf
	{
		public static float Abs(float _f)
		{
			return Math.Abs(_f);
		}
	}

	public static class Random
	{
		static readonly System.Random s_rnd = new System.Random();

		// The upper bound is left out.
		public static int Range(int _min, int _max)
		{
			return s_rnd.Next(_min, _max);
		}

		// The upper bound is included.
		public static float Range(float _min, float _max)
		{
			return _min + (_max - _min) * (float)(s_rnd.Next(0x1000001) / (double)0x1000000);
		}
	}

	public static class Debug
	{
		public static void Log(object _message)
		{
			Console.WriteLine(_message);
		}
	}

	// Linear between its two keys, held at the ends.
	public class AnimationCurve
	{
		float m_time0, m_value0, m_time1, m_value1;

		public static AnimationCurve Linear(float _time0, float _value0, float _time1, float _value1)
		{
			return new AnimationCurve { m_time0 = _time0, m_value0 = _value0, m_time1 = _time1, m_value1 = _value1 };
		}

		public float Evaluate(float _time)
		{
			float t = Math.Clamp((_time - m_time0) / (m_time1 - m_time0), 0f, 1f);
			return m_value0 + (m_value1 - m_value0) * t;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public readonly float min;
		public readonly float max;

		public RangeAttribute(float _min, float _max)
		{
			min = _min;
			max = _max;
		}
	}
}
