namespace TimeManagerEngine
{
	// A building with a level taken from its type (Obj_House02 is level 2 of 3)
	public class BaseBuilding : BaseMapObject
	{
		public int level { get; private set; }

		// Every building that has levels has three
		public int maxLevel { get { return 3; } }

		// The level is the type's last two digits when they are 01..03, else 1
		public override void Init(ObjectType objType)
		{
			base.Init(objType);

			string typeName = objType.ToString();
			int parsedLevel;
			level = int.TryParse(typeName.Substring(typeName.Length - 2), out parsedLevel) && parsedLevel <= 3 ? parsedLevel : 1;
		}
	}
}
