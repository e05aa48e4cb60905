// Stand-in for UnityEngine.Material (a plain value, nothing is drawn).
namespace UnityEngine
{
	public class Material : Object
	{
		public Texture mainTexture { get; set; }
	}
}
