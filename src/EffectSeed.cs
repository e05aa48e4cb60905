/*
 * Flies a seed sprite along an arc from one point to another, lets its star particles run for a
 * while, then stops the effect.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
	public class EffectSeed : EffectBase
	{
		public tk2dSpriteCollectionData seedAtlas;
		public tk2dSprite seedSprite;
		
		public ParticleSystem starParticles;
		
		public void Play(Vector3 from, Vector3 to, int seedIndex)
		{
			base.Play();
			seedSprite.SetSprite(seedAtlas, "seed_magic_tree_" + seedIndex.ToString());
			StartCoroutine(Flying(from, to));
		}

		IEnumerator Flying(Vector3 from, Vector3 to)
		{
			from.z = to.z;

			Vector3 fly_direction = to - from;
			float distance = fly_direction.magnitude;
			fly_direction.Normalize();
			// The control point is the midpoint raised to 200 above the higher end. With both ends
			// at y 0, the path peaks at y 100.
			Vector3 middle_pnt = from + fly_direction * (distance / 2.0f);
			middle_pnt.y = Mathf.Max(from.y, to.y) + 200;
			
			float curr_distance = 0;
			Vector3 currValue = Vector3.zero;

			Vector3 currPos = Vector3.zero;

            starParticles.Play();

			// Progress is straight-line distance covered at 900 units per second, turned into the
			// curve parameter t. The last step can pass t 1, so the position is snapped to the
			// target afterwards.
			while(curr_distance < distance)
			{
				currValue = fly_direction * 900.0f * AppTimer.I.guiDTime;
				curr_distance += currValue.magnitude;

				currPos = GetCurveValue(from, middle_pnt, to, curr_distance / distance);
				transform.position = currPos;
				yield return 0;
			}

			transform.position = to;

            yield return new WaitForSeconds(2.0f);

            starParticles.Stop();

            yield return new WaitForSeconds(0.5f);

			Stop();
		}

		/// <summary>
		/// Quadratic Bezier curve; at t 0.5 it weights the three points 0.25, 0.5 and 0.25.
		/// </summary>
		static Vector3 GetCurveValue(Vector3 _p0, Vector3 _p1, Vector3 _p2, float _t)
		{
			Vector3 result = (1.0f - _t) * (1.0f - _t) * _p0 + 2.0f * _t * (1.0f - _t) * _p1 + _t * _t * _p2;

			return result;
		}

	}
}
