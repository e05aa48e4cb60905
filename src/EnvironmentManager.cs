/*
 * Spawns environment objects from loaded level data as children of this manager and keeps a list
 * of them so ClearAll can destroy them. LoadData only appends, so call ClearAll before reloading
 * to avoid duplicates.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class EnvironmentManager : wqLocalSingletonBehaviour<EnvironmentManager>
	{
		public GameObject baseEnvObjectPrefab;	
		
		List<BaseEnvObject> objectsList = new List<BaseEnvObject>();

		public void ClearAll()
		{
			foreach(var obj in objectsList)
			{
				DestroyImmediate(obj.gameObject);
			}
			objectsList.Clear();
		}

		GameObject tempGameObj;
		BaseEnvObject tempEnvObj;
		Vector3 tempPos = Vector3.zero;
		public void LoadData(List<LDEnvObject> env_objects)
		{
			foreach(var envObj in env_objects)
			{
				tempPos.x = envObj.pos_x;
				tempPos.y = envObj.pos_y;

				// Depth follows height: pos_y 200 adds 0.02 to z, so objects higher on screen get
				// a larger z than lower ones.
				tempPos.z = transform.position.z + tempPos.y * 0.0001f;

				// These two types are pushed a full unit back, behind everything ordered by
				// height.
				if((EnvironmentType)envObj.type == EnvironmentType.Env_water_trough_2 || (EnvironmentType)envObj.type == EnvironmentType.Env_market_leg) {
					tempPos.z = transform.position.z + 1.0f;
				}
				
				tempGameObj = (GameObject)Instantiate(baseEnvObjectPrefab, tempPos, Quaternion.identity);
				tempGameObj.transform.parent = transform;
				
				tempEnvObj = tempGameObj.GetComponent<BaseEnvObject>();
				tempEnvObj.ObjectID = envObj.id;
				tempEnvObj.Init( (EnvironmentType)envObj.type );
					
				objectsList.Add(tempEnvObj);
			}
		}
	}
}
