// Stand-in for the Unity engine (not Unity's code): sound, particles, physics bodies, the camera and
// contacts. No sound device, renderer or physics: they keep their state and play nothing.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1f;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Transform transform;
		public ContactPoint[] contacts;
	}
}
