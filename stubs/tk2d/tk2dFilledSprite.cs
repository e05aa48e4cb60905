// Stand-in for the studio's tk2dFilledSprite (a sprite drawn filled up to fillValue).
public class tk2dFilledSprite : tk2dBaseSprite
{
	public float fillValue = 1f;

	public void Build()
	{
	}
}
