// Stand-in for UnityEngine.Debug (lines go to Engine.Log).
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Log(message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message)
		{
			Engine.Log("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Engine.Log("Error: " + message);
		}

		/// <summary>The exception and the frames of its stack above the engine's reflection call.</summary>
		public static void LogException(System.Exception exception)
		{
			var text = new System.Text.StringBuilder("Exception: " + exception.GetType().FullName + ": " + exception.Message);
			foreach (string frame in (exception.StackTrace ?? "").Split('\n'))
			{
				if (frame.Contains("System.Reflection.") || frame.Contains("InvokeStub_"))
				{
					break;
				}
				text.Append('\n').Append(frame.TrimEnd());
			}
			Engine.Log(text.ToString());
		}
	}
}
