namespace TimeManagerEngine
{
	// The balance config: what each action costs and what it gives.
	public class ConfigData
	{
		public ODActionResourcesData costs;
		public ODActionResourcesData gives;
	}
}
