// Stand-ins for UnityEngine.Cursor and CursorMode (no pointer to draw).
namespace UnityEngine
{
	public enum CursorMode
	{
		Auto = 0,
	}

	public static class Cursor
	{
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
		{
		}
	}
}
