/*
 * Holds a Humorist reference and two handlers whose bodies are empty.
 */
using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine
{
	public class HumoristAnimationEvents : MonoBehaviour 
	{
		public Humorist target;
		
		public void StunObject()
		{
		}
		
		public void StunAnimFinished()
		{

		}
	}
}
