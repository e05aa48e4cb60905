/*
 * Claims an overlapping production building for this humorist through 3D triggers and releases it
 * on exit.
 */
using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine
{
	public class HumoristCollider : MonoBehaviour 
	{
		public Humorist m_UnitReference;
		
		private void OnTriggerEnter(Collider _productionBuilding)
		{
			var managedObject = _productionBuilding.gameObject.GetComponent<ProductionBuilding>();
			
			if(managedObject == null)
				return;
			
			// Only an unclaimed building is taken, so the first humorist to enter keeps it.
			if(managedObject.CurrentHumorist == null)
			{
				managedObject.CurrentHumorist = m_UnitReference;
			}
		}
		
		private void OnTriggerExit(Collider _productionBuilding)
		{
			var managedObject = _productionBuilding.gameObject.GetComponent<ProductionBuilding>();

			if(managedObject == null)
				return;

			if(managedObject.CurrentHumorist == null)
				return;

			// Clears only this humorist's own claim and leaves a claim held by another humorist.
			if(managedObject.CurrentHumorist == m_UnitReference)
			{
				managedObject.CurrentHumorist = null;	
			}
		}
	}
}
