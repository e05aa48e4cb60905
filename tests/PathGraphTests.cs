/*
 * Builds a five-point graph in a reset engine and checks CalculatePath: the shortest way, points
 * blocked by obstacles, and results with no way. Put places an object on a point. An obstacle
 * there closes that point to ways that pass through it, though the point can still be the end of a
 * way.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	// The path graph as a level loads it: shortest ways, points blocked by obstacles, and no way.
	public class PathGraphTests
	{
		// 1-2-3 along the bottom (200 long), 1-4-3 over the top (about 361 long); 5 is joined to nothing.
		static PathGraph Graph()
		{
			// Engine.Reset clears the objects of earlier tests, so only this graph and the objects
			// put on it exist.
			Engine.Reset();
			var graph = new GameObject("PathGraph").AddComponent<PathGraph>();
			var points = new List<LDPathPoint>
			{
				new LDPathPoint { id = 1, pos_x = 0, pos_y = 0 },
				new LDPathPoint { id = 2, pos_x = 100, pos_y = 0 },
				new LDPathPoint { id = 3, pos_x = 200, pos_y = 0 },
				new LDPathPoint { id = 4, pos_x = 100, pos_y = 150 },
				new LDPathPoint { id = 5, pos_x = 300, pos_y = 300 },
			};
			var joints = new List<LDPathJoint>
			{
				new LDPathJoint { id = 1, point_id01 = 1, point_id02 = 2 },
				new LDPathJoint { id = 2, point_id01 = 2, point_id02 = 3 },
				new LDPathJoint { id = 3, point_id01 = 1, point_id02 = 4 },
				new LDPathJoint { id = 4, point_id01 = 4, point_id02 = 3 },
			};
			graph.LoadData(points, joints);
			return graph;
		}

		static BaseObject Put(PathGraph graph, ObjectType type, int pointId)
		{
			var obj = new GameObject(type.ToString()).AddComponent<BaseObject>();
			obj.Init(type);
			// Standing on the point is what lets an obstacle block it.
			obj.ObjectPathPoint = graph.GetPathPointById(pointId);
			return obj;
		}

		static PathInfo Path(PathGraph graph, int from, int to, bool ignoreObstacles = false)
		{
			return graph.CalculatePath(graph.GetPathPointById(from), graph.GetPathPointById(to), ignoreObstacles);
		}

		static int[] Ids(PathInfo path)
		{
			return path.points.Select(p => p.PointID).ToArray();
		}

		[Fact]
		public void TheShortestWayIsTaken()
		{
			var graph = Graph();
			// The bottom route is 100 + 100 = 200 long. The top route is 2 × √(100² + 150²) ≈ 2 ×
			// 180.3 = 360.6, so the bottom one is taken.
			var path = Path(graph, 1, 3);
			Assert.Equal(new[] { 1, 2, 3 }, Ids(path));
			Assert.Equal(200f, path.length, 3);
			Assert.Equal(new[] { 3, 2, 1 }, Ids(Path(graph, 3, 1)));
		}

		[Fact]
		public void AnObstacleBlocksItsPointUntilItGoes()
		{
			var graph = Graph();
			var wood = Put(graph, ObjectType.Obst_Wood01, 2);
			// A house on point 4 does not block the way over the top.
			Put(graph, ObjectType.Obj_House01, 4);

			var path = Path(graph, 1, 3);
			Assert.Equal(new[] { 1, 4, 3 }, Ids(path));
			Assert.Equal(2f * Mathf.Sqrt(100f * 100f + 150f * 150f), path.length, 3);
			Assert.False(path.ContainsObstacle);

			// The obstacle itself can be reached, and a way may ignore obstacles.
			Assert.Equal(new[] { 1, 2 }, Ids(Path(graph, 1, 2)));
			Assert.Equal(new[] { 1, 2, 3 }, Ids(Path(graph, 1, 3, true)));

			// Once the obstacle is removed, point 2 is open again and the shorter way comes back.
			wood.DeInit(false, 0f);
			Assert.Equal(new[] { 1, 2, 3 }, Ids(Path(graph, 1, 3)));
		}

		[Fact]
		public void WithoutAWayThePathIsEmptyAndNoWayLong()
		{
			var graph = Graph();
			// Point 5 has no joints, so no way reaches it.
			var path = Path(graph, 1, 5);
			Assert.Empty(path.points);
			Assert.Equal(PathPointToFind.PNT_NO_WAY, path.length);

			// A stone on 2 and a swamp on 4 close both routes to 3.
			Put(graph, ObjectType.Obst_Stone01, 2);
			Put(graph, ObjectType.Obst_Swamp01, 4);
			path = Path(graph, 1, 3);
			Assert.Empty(path.points);
			Assert.Equal(PathPointToFind.PNT_NO_WAY, path.length);
		}
	}
}
