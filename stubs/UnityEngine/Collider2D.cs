// Stand-ins for UnityEngine.Collider2D and its kinds (a circle in x and y; see Physics).
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		/// <summary>Radius of the circle in x and y, set by the host.</summary>
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D
	{
	}
}
