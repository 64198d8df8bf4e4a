// Stand-in for the Unity engine (not Unity's code): position and angles with no parent math, so
// local and world values are one. A rotation adds its angle to the axis's Euler angle, which is
// exact for the scripts' turns, each about one of up, right or forward; angles read back in 0..360.
// Translate moves along world axes, as the road segments it moves are never turned.
namespace UnityEngine
{
	public enum Space { World, Self }

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public static Vector3 operator *(Vector3 v, float f)
		{
			return new Vector3(v.x * f, v.y * f, v.z * f);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;
		Vector3 angles;

		public Vector3 eulerAngles
		{
			get { return angles; }
			set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		public Vector3 localEulerAngles
		{
			get { return eulerAngles; }
			set { eulerAngles = value; }
		}

		public Transform root { get { return parent == null ? this : parent.root; } }

		public void Rotate(Vector3 axis, float angle)
		{
			eulerAngles = angles + axis * angle;
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			Rotate(axis, angle);
		}

		public void RotateAround(Vector3 axis, float angle)
		{
			Rotate(axis, angle);
		}

		public void Translate(Vector3 translation)
		{
			position = position + translation;
		}

		static float Wrap(float angle)
		{
			angle %= 360f;
			return angle < 0f ? angle + 360f : angle;
		}
	}
}
