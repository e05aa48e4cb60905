/*
 * Property names match the level JSON's keys, so LevelDataManager's Newtonsoft deserialization
 * fills them; a key missing from the file leaves its property null.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
	// A whole level as StreamingAssets/Levels/<n>.json holds it
	public class LDLevelData
	{
		public LDStartCondition start_condition { get; set; }
		public LDEndCondition end_condition { get; set; }
		public List<LDTask> tasks { get; set; }
		public List<LDPathPoint> path_points { get; set; }
		public List<LDPathJoint> path_joints { get; set; }
		public List<LDObject> objects { get; set; }
		public List<LDEnvObject> env_objects { get; set; }
		public List<LDEnemyInfo> enemies { get; set; }
	}
}
