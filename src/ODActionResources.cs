namespace TimeManagerEngine
{
	// An action's time and resources; name is the action's raw name, type its value once parsed.
	public class ODActionResources
	{
		public string name;
		public int type;
		public int time;
		public int food;
		public int wood;
		public int stone;
		public int gem;
		public int worker;
		public int fireman;
		public int wizard;
		public int humorist;
	}
}
