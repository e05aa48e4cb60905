namespace TimeManagerEngine
{
	// What a unit does with an object.
	public enum ActionType
	{
		Act_None = 0,
		Act_Obj_Build,
		Act_Obj_Upgrade,
		Act_Obj_Work,
		Act_Obj_Demolish,
		Act_Res_Take,
		Act_Obst_Remove,
		Act_Obj_SpeedUpProduction,
		Act_Res_Product,
	}
}
