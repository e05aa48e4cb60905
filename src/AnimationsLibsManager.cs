namespace TimeManagerEngine
{
	// The sprite animation libraries of the objects that play one (the waterlily)
	public class AnimationsLibsManager : wqLocalSingletonBehaviour<AnimationsLibsManager>
	{
		public tk2dSpriteAnimation waterlilyAnimation;

		public tk2dSpriteAnimation GetSpriteAnimationForObj(BaseObject obj)
		{
			if (obj != null && obj.IsWaterlily)
			{
				return waterlilyAnimation;
			}

			return null;
		}
	}
}
