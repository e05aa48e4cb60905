/*
 * Flies an item icon from one point to another along an arc, with star particles playing during
 * the flight. Play starts the base effect, sets the carried obstacle's type, then runs the Flying
 * coroutine. Flying moves at a fixed speed per frame and ends the effect itself with Stop once the
 * item lands.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	public class EffectItemFly : EffectBase
	{
		public ParticleSystem starParticles;
		public Obstacle obstacle;
		
		
		/// <summary>
		/// The obstacle is set up before the coroutine starts, so it already shows the right type
		/// on the first frame of the flight.
		/// </summary>
		public void Play( Vector3 from, Vector3 to, ObjectType type )
		{
			base.Play();
			obstacle.Init( type );
			StartCoroutine( Flying( from, to ) );
		}
		
		
		private IEnumerator Flying( Vector3 from, Vector3 to )
		{
			 // Calculate movement direction
            from.z = to.z;
            Vector3			fly_direction = to - from;
            float			distance = fly_direction.magnitude;
            fly_direction.Normalize();
            
            // Calculate additional curving point
            Vector3			middle_pnt = from + fly_direction * ( distance / 2f );
            // The control point sits above the chord's midpoint, 100 units higher than the higher
            // endpoint, which makes the path bulge upward.
            middle_pnt.y = Mathf.Max( from.y, to.y ) + 100f;
            
            float			curr_distance = 0f;
            Vector3			currValue = Vector3.zero;
            Vector3 		currPos = Vector3.zero;
			starParticles.Play();
            while( curr_distance < distance )
            {
                // Progress is counted along the straight chord at 350 units per GUI time step, not
                // along the curve. For example, a chord of 700 takes 2 seconds of that clock.
                currValue = fly_direction * 350f * wqGlobalSingletonBehaviour<AppTimer>.Instance.guiDTime;
                curr_distance += currValue.magnitude;
                // The fraction done is the Bezier parameter. On the last frame it can go past 1,
                // which is why the position is snapped to the target afterwards.
                currPos = GetCurveValue( from, middle_pnt, to, curr_distance / distance );
                transform.position = currPos;
                yield return 0;
            }
            transform.position = to;
            // The item holds at the target briefly before the particles stop and the effect ends.
            yield return new WaitForSeconds( 0.15f );
			starParticles.Stop();
			Stop();
		}
		
		private static Vector3 GetCurveValue( Vector3 _p0, Vector3 _p1, Vector3 _p2, float _t )
        {
		    // This is a quadratic Bezier curve. At t=0.5 it gives 0.25·from + 0.5·middle +
		    // 0.25·to.
		    Vector3 p = _p0 * ( (1f - _t) * (1f - _t) ) + _p1 * ( 2f * _t * (1f - _t) ) + _p2 * ( _t * _t );
		    return p;
		}
	}
}
