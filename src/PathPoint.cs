using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	// A node of the level's path graph and the objects standing on it
	public class PathPoint
	{
		private readonly List<BaseObject> pointObjects = new List<BaseObject>();

		public List<BaseObject> PointObjects { get { return pointObjects; } }

		public int PointID { get; set; }

		public Vector3 PointPosition { get; set; }

		// An obstacle that was not removed yet stands on the point
		public bool IsObstaclePoint
		{
			get { return pointObjects.Any(o => o.IsObstacle); }
		}

		public bool IsActivatedPortalPoint
		{
			get { return pointObjects.Any(o => o is Portal && ((Portal)o).isActivated); }
		}

		public bool IsRepairedCablewayPoint
		{
			get { return pointObjects.Any(o => o is Cableway && ((Cableway)o).isRestore); }
		}
	}
}
