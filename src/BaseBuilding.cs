using System;

namespace TimeManagerEngine
{
	// A building with a level taken from its type (Obj_House02 is level 2 of 3)
	public class BaseBuilding : BaseMapObject
	{
		public int level { get; protected set; }
		public int maxLevel { get; protected set; }

		public override void Init(ObjectType objType)
		{
			base.Init(objType);

			level = GetLevel(objType);
			maxLevel = GetMaxLevel(objType);
		}

		// The type's last two digits when they are 01, 02 or 03, else 1
		private static int GetLevel(ObjectType objType)
		{
			string typeName = objType.ToString();
			int parsedLevel;

			if (typeName.Length > 2 && int.TryParse(typeName.Substring(typeName.Length - 2), out parsedLevel) && parsedLevel >= 1 && parsedLevel <= 3)
			{
				return parsedLevel;
			}

			return 1;
		}

		// The highest of the levels 01..03 that the type's family defines
		private static int GetMaxLevel(ObjectType objType)
		{
			string typeName = objType.ToString();
			if (GetLevel(objType) == 1 && !typeName.EndsWith("01"))
			{
				return 1;
			}

			string familyName = typeName.Substring(0, typeName.Length - 2);
			int result = 1;

			for (int lvl = 2; lvl <= 3; lvl++)
			{
				if (Enum.IsDefined(typeof(ObjectType), familyName + lvl.ToString("D2")))
				{
					result = lvl;
				}
			}

			return result;
		}
	}
}
