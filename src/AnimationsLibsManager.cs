namespace TimeManagerEngine
{
	// The sprite animation libraries of the objects that play one (the waterlily)
	public class AnimationsLibsManager : wqLocalSingletonBehaviour<AnimationsLibsManager>
	{
		public tk2dSpriteAnimation waterlilyAnimation;

		// Only the waterlily asks
		public tk2dSpriteAnimation GetSpriteAnimationForObj(BaseObject obj)
		{
			return waterlilyAnimation;
		}
	}
}
