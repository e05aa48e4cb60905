/*
 * Forwards its PickUpResource call to the linked Gremlin to finish the pick-up.
 */
using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine
{
	public class GremlinAnimationEvents : MonoBehaviour 
	{
		public Gremlin	m_TargetUnit;
		
		public void PickUpResource()
		{
			m_TargetUnit.PickUpResource();
		}
	}
}
