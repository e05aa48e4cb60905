/*
 * Shows a resource bundle as a sequence of popups. It creates one EffectResource per positive
 * amount, placed at a given point half a second apart, and calls Stop after the last.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	public class EffectResourcesGroup : EffectBase
	{
		public void Play( ResourcesAmount res, Vector3 objPos, EffectType type )
		{
			Play();
			StartCoroutine( EI_LoadingEffect( res, objPos, type ) );
		}
		
		private IEnumerator EI_LoadingEffect( ResourcesAmount res, Vector3 objPos, EffectType type )
		{
			EffectBase		eff = null;
			EffectResource	effRes = null;
			Vector3 		pos = Vector3.zero;
			
			for( int i = 0; i < (int)ResourceType.Res_MaxIndex; ++i ) {
				if( res[i] > 0 ) {
					eff = EffectManager.I.CreateEffect( type );
					effRes = eff.gameObject.GetComponent<EffectResource>();
					effRes.icon.SetIcon( (ResourceType)i );
					effRes.value.text = res[i].ToString();
					// For kEffect_FallDownResource the amount is shown negated, e.g. 5 becomes
					// "-5".
					if( type == EffectType.kEffect_FallDownResource ) {
						effRes.value.text = "-" + res[i].ToString();
					}
					effRes.value.Commit();
					
					pos = objPos;
					// Keeps the new effect's own z, so only x and y follow objPos.
					pos.z = eff.transform.position.z;
					eff.transform.position = pos;
					yield return new WaitForSeconds( 0.5f );
				}
			}
			Stop();
		}
	}
}
