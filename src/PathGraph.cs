/*
 * Builds an undirected graph from level data and finds shortest ways by Dijkstra's search over
 * planar distances. LoadData must run before any query: it makes one PathPoint per level point and
 * records each joint in both directions. CalculatePath picks the unvisited point with the smallest
 * known length by a linear scan, skips closed joints and obstacle-blocked points, and rebuilds the
 * way from the target back through prevPoint links.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	// The level's path points and joints, and the shortest ways between them
	public class PathGraph : wqLocalSingletonBehaviour<PathGraph>
	{
		private readonly Dictionary<int, PathPoint> points = new Dictionary<int, PathPoint>();
		private readonly Dictionary<PathPoint, List<PathPoint>> joints = new Dictionary<PathPoint, List<PathPoint>>();

		#region Loading

		public void LoadData(List<LDPathPoint> pathPoints, List<LDPathJoint> pathJoints)
		{
			foreach (LDPathPoint ldPoint in pathPoints)
			{
				PathPoint point = new PathPoint();
				point.PointID = ldPoint.id;
				// The z comes from the graph's own transform, so all points share one depth.
				point.PointPosition = new Vector3(ldPoint.pos_x, ldPoint.pos_y, transform.position.z);

				// A repeated id overwrites the earlier point and its joint list.
				points[ldPoint.id] = point;
				joints[point] = new List<PathPoint>();
			}

			foreach (LDPathJoint ldJoint in pathJoints)
			{
				PathPoint first = GetPathPointById(ldJoint.point_id01);
				PathPoint second = GetPathPointById(ldJoint.point_id02);
				// Stored both ways, so either end can walk to the other.
				joints[first].Add(second);
				joints[second].Add(first);
			}
		}

		#endregion

		#region Queries

		public PathPoint GetPathPointById(int id)
		{
			return points[id];
		}

		// Shortest way by distance; length PNT_NO_WAY and no points when there is none
		public PathInfo CalculatePath(PathPoint from, PathPoint to, bool ignoreObstacles)
		{
			PathInfo result = new PathInfo();
			// Stays PNT_NO_WAY unless the target is reached.
			result.length = PathPointToFind.PNT_NO_WAY;

			// Already there: a way of two equal points keeps the callers' first and last points apart
			if (from == to)
			{
				result.Add(from);
				result.Add(to);
				result.length = 0f;
				return result;
			}

			Dictionary<PathPoint, PathPointToFind> found = new Dictionary<PathPoint, PathPointToFind>();
			HashSet<PathPoint> visited = new HashSet<PathPoint>();

			PathPointToFind start = new PathPointToFind();
			start.pathPoint = from;
			start.length = 0f;
			found[from] = start;

			while (true)
			{
				PathPointToFind current = null;
				foreach (PathPointToFind candidate in found.Values)
				{
					// A linear scan over found, so each step costs time in proportion to the
					// points found so far.
					if (!visited.Contains(candidate.pathPoint) && (current == null || candidate.length < current.length))
					{
						current = candidate;
					}
				}

				// No unvisited point left means the target is unreachable; picking the target
				// means its length is final.
				if (current == null || current.pathPoint == to)
				{
					break;
				}

				visited.Add(current.pathPoint);

				foreach (PathPoint next in joints[current.pathPoint])
				{
					if (visited.Contains(next) || !IsJointOpen(current.pathPoint, next))
					{
						continue;
					}

					// The target itself is always reachable
					if (next != to && !ignoreObstacles && IsBlocked(next))
					{
						continue;
					}

					// Lengths add up along the way: A to B of 3 then B to C of 4 gives C a length
					// of 7.
					float length = current.length + Distance(current.pathPoint, next);

					PathPointToFind record;
					if (!found.TryGetValue(next, out record))
					{
						record = new PathPointToFind();
						record.pathPoint = next;
						found[next] = record;
					}

					if (length < record.length)
					{
						record.length = length;
						record.prevPoint = current.pathPoint;
					}
				}
			}

			PathPointToFind end;
			// The target was never met as a neighbour, so the empty way with PNT_NO_WAY is
			// returned.
			if (!found.TryGetValue(to, out end))
			{
				return result;
			}

			// Walks back from the target through prevPoint until the start, whose record gets no
			// prevPoint here; inserting at 0 gives start-to-target order.
			for (PathPoint point = to; point != null; point = found[point].prevPoint)
			{
				result.Insert(0, point);
			}
			result.length = end.length;

			return result;
		}

		#endregion

		#region Private methods

		// An unremoved obstacle blocks its point; a fern does not, walkers wait at it until it opens
		private static bool IsBlocked(PathPoint point)
		{
			return point.PointObjects.Any(o => o.IsObstacle && !o.IsFern);
		}

		// A joint between two portals or two cableway stations is open once both ends work
		private static bool IsJointOpen(PathPoint first, PathPoint second)
		{
			// A joint with portals at both ends is only open when both points hold an activated
			// portal.
			if (HasPortal(first) && HasPortal(second))
			{
				return first.IsActivatedPortalPoint && second.IsActivatedPortalPoint;
			}

			if (HasCableway(first) && HasCableway(second))
			{
				return first.IsRepairedCablewayPoint && second.IsRepairedCablewayPoint;
			}

			return true;
		}

		private static bool HasPortal(PathPoint point)
		{
			return point.PointObjects.Any(o => o.IsPortal);
		}

		private static bool HasCableway(PathPoint point)
		{
			return point.PointObjects.Any(o => o.IsCableway);
		}

		private static float Distance(PathPoint first, PathPoint second)
		{
			Vector3 delta = second.PointPosition - first.PointPosition;
			// Only x and y count: (0,0) to (3,4) is 5 whatever the depths.
			delta.z = 0f;
			return delta.magnitude;
		}

		#endregion
	}
}
