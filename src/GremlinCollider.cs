/*
 * Lets a gremlin that carries nothing take a resource obstacle it touches through a 2D trigger.
 */
using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine
{
	public class GremlinCollider : MonoBehaviour 
	{
		public Gremlin				m_TargetUnit;
		private ObjectType[] m_AllowedTypes = new ObjectType[] {ObjectType.Res_Food, ObjectType.Res_Wood, ObjectType.Res_Stone, ObjectType.Res_Gem};
		
		private void OnTriggerEnter2D(Collider2D other)
		{
			if (m_TargetUnit.IsHaveResource)
				return;

			// Searches parent objects, so colliders on an obstacle's child objects also count.
			var obstacle = other.gameObject.GetComponentInParent<Obstacle>();
			
			if (obstacle == null)
				return;
			
			for (int i = 0; i < m_AllowedTypes.Length; i++)
			{
				if(obstacle.ObjectType != m_AllowedTypes[i])
					continue;
				
				// Obstacles already in the task queue are never taken.
				if(obstacle.IsInTaskQueue)
					continue;
				
				m_TargetUnit.TakeResource(obstacle);
				break;
			}
		}
	}
}
