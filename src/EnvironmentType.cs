namespace TimeManagerEngine
{
	// Decorations of a level; the name after "Env_" is the sprite's name.
	public enum EnvironmentType
	{
		None = 0,
		Env_market_leg,
		Env_water_trough_2,
	}
}
