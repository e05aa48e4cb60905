/*
 * Configures one environment sprite from an EnvironmentType. None hides the renderer; any other
 * value swaps in the atlas sprite named after the enum value and shows it.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class BaseEnvObject : MonoBehaviour
	{
		public tk2dSpriteCollectionData objectsEnvAtlas;
		public tk2dBaseSprite spriteEnvObject;
		
		private int objectID;
		
		private EnvironmentType objectType;

		public int ObjectID
		{
			get  { return objectID;  }
			set  { objectID = value; }
		}
		public EnvironmentType ObjectType
		{
			get  { return objectType;  }
			set  { objectType = value; }
		}
		
		public void Init(EnvironmentType objType)
		{
			objectType = objType;
			
			if (objType == EnvironmentType.None)
			{
				GetComponent<Renderer>().enabled = false;
				return;
			}
			
			spriteEnvObject.SetSprite(objectsEnvAtlas, GetSpriteName(objType));
			GetComponent<Renderer>().enabled = true;
		}
		
		/// <summary>
		/// Removes the Env_ prefix, so Env_market_leg looks up the sprite market_leg in the atlas.
		/// </summary>
		string GetSpriteName(EnvironmentType objType)
		{
			return objType.ToString().Replace("Env_", string.Empty);
		}

	}
}
