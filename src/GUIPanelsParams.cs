using System;

namespace TimeManagerEngine
{
	// What the next confirm or message window shows, and what its buttons do.
	public static class GUIPanelsParams
	{
		public static string confirmTitle;
		public static string confirmBody;
		public static Action OnConfirmYes;
		public static Action OnConfirmNo;

		public static string messageTitle;
		public static string messageBody;
		public static Action OnMessageOk;
	}
}
