/*
 * A magic tree whose Restore sets isRestore and plays the default clip of m_Animator.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class MagicTree : BaseBuilding
	{
		[HideInInspector]
		public bool isRestore;
		#region Init
		public override void Init(ObjectType objType)
		{	
			base.Init(objType);
		}

		public void Restore()
		{
			isRestore = true;
			m_Animator.Play();
		}
		#endregion

		public Animation m_Animator;
	}
}
