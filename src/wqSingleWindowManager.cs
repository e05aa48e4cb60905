namespace TimeManagerEngine
{
	// The scene's window manager, reachable from any window; it sits on the manager's object.
	public class wqSingleWindowManager : wqLocalSingletonBehaviour<wqSingleWindowManager>
	{
		public wqWindowManager wndManager
		{
			get { return GetComponent<wqWindowManager>(); }
		}
	}
}
