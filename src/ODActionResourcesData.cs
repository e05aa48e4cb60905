using System.Collections.Generic;

namespace TimeManagerEngine
{
	// One amount of resources per action.
	public class ODActionResourcesData
	{
		public List<ODActionResources> actions_resources = new List<ODActionResources>();
	}
}
