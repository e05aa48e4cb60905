namespace TimeManagerEngine
{
	// The farm's kind, 0..3 in the order of Obj_Farm01..Obj_Farm04; no kind is named.
	public enum FarmType
	{
	}
}
