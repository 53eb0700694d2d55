// Stand-in for the Unity 4 engine (UnityEngine): built-in components (Camera, colliders, CharacterController, renderers, ParticleSystem, audio) and assets.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public static Camera main
		{
			get
			{
				foreach (Object o in Object.FindObjectsOfType(typeof(Camera))) if (((Camera)o).enabled) return (Camera)o;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}
	public class BoxCollider : Collider { public Vector3 center; public Vector3 size = Vector3.one; }
	public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2f;
		public Vector3 velocity;
		public bool isGrounded { get { return true; } }
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
			return CollisionFlags.None;
		}
		public bool SimpleMove(Vector3 speed)
		{
			speed.y = 0f;
			transform.position += speed * Time.deltaTime;
			velocity = speed;
			return true;
		}
	}

	public class Renderer : Component { public bool enabled = true; }
	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public float startDelay;
		public float duration = 5f;
		public bool loop = true;
		bool m_Playing;
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
	}

	public class AudioClip : Object { public float length; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, playOnAwake = true;
		bool m_Playing;
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
		public void Pause() { m_Playing = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
	}

	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture { }
}
