// Stand-ins for UnityEngine.Collider and its kinds (a circle in x and y; see Physics).
namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField]
		bool m_Enabled = true;

		/// <summary>Radius of the circle in x and y, set by the host.</summary>
		public float radius = 0.5f;
		public bool isTrigger;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}
	}

	public class BoxCollider : Collider
	{
	}

	public class SphereCollider : Collider
	{
	}

	public class MeshCollider : Collider
	{
	}
}
