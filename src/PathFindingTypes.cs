/*
 * Data types for path searches. PathPointToFind is the per-point search state: the point it
 * reached this one from and the best length found so far, which starts at the PNT_NO_WAY sentinel.
 * PathInfo is a finished route: an ordered list of points plus a length, which can be copied,
 * cleared and edited by index.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;


namespace TimeManagerEngine
{
	public class PathPointToFind
	{
		public static readonly float PNT_NO_WAY = 100000000f;

		public PathPoint prevPoint;
		public PathPoint pathPoint;
		public float length;

		public PathPointToFind ()
		{
			prevPoint = null;
			pathPoint = null;
			length = PNT_NO_WAY;
		}

		/// <summary>
		/// Resets the search state but keeps pathPoint, so the entry stays bound to the same point.
		/// </summary>
		public void Clear ()
		{
			prevPoint = null;
			length = PNT_NO_WAY;
		}
	}

	[System.Serializable]
	public class PathInfo
	{
		public static readonly float HEX_SIZE = 60.0f;

		public List<PathPoint> points;
		public float length;

		public PathInfo ()
		{
			points = new List<PathPoint> ();
			length = 0;
		}

		public PathInfo ( PathInfo toClone ) : this()
		{
			if(this == toClone)
				return;
			
			CopyFrom ( toClone );
		}

		public PathInfo ( List<PathPoint> points, float length ) : this()
		{
			this.points.AddRange ( points );
			this.length = length;
		}

		public void CopyFrom ( PathInfo path )
		{
			// Clearing first makes the copy replace the list rather than append to it; the
			// PathPoint objects themselves are shared, not duplicated.
			points.Clear ();
			points.AddRange ( path.points );
			
			length = path.length;
		}

		public void Clear ()
		{
			points.Clear ();
			length = 0;
		}

		public void Add ( PathPoint point )
		{
			points.Add ( point );
		}

		public void Insert ( int ind, PathPoint point )
		{
			points.Insert ( ind, point );
		}

		public void RemoveAt ( int ind )
		{
			points.RemoveAt ( ind );
		}

		public	int Count			{ get { return points.Count; } }
		public PathPoint this[int ind] {get { return points[ind];}}
		/// <summary>
		/// False for an empty path.
		/// </summary>
		public bool ContainsObstacle { get { return points.Any(a => a.IsObstaclePoint);} }
	}
}
