namespace TimeManagerEngine
{
	// The four farms, in the order of Obj_Farm01..Obj_Farm04.
	public enum FarmType
	{
		Farm01 = 0,
		Farm02,
		Farm03,
		Farm04,
	}
}
