// Stand-in for the Unity 4 engine (UnityEngine): built-in components (Camera, colliders, CharacterController, SkinnedMeshRenderer, ParticleSystem).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				// Any enabled camera counts here, while Unity's Camera.main returns only a camera
				// tagged MainCamera.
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
	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { public float radius = 0.5f; }
	public class CharacterController : Collider { }

	public class SkinnedMeshRenderer : Component { }

	public class ParticleSystem : Component
	{
		public float startDelay;
		public float duration = 5f;
	}
}
