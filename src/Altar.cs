using UnityEngine;

namespace TimeManagerEngine
{
	// The altar: broken until restored, then it produces like a production building,
	// each product one of food, wood, stone or gem (paid by ObjectsDataManager.GetAltarReward)
	public class Altar : ProductionBuilding
	{
		private static readonly ObjectType[] products = { ObjectType.Res_Food, ObjectType.Res_Wood, ObjectType.Res_Stone, ObjectType.Res_Gem };

		[HideInInspector]
		public bool isRestored;

		public override void Init(ObjectType objType)
		{
			base.Init(objType);

			isRestored = false;
			spriteObject.SetSprite(objectsAtlas, "altar_broken");
		}

		public void Restore()
		{
			isRestored = true;
			spriteObject.SetSprite(objectsAtlas, "altar");
		}

		// Nothing is produced before the restoration
		protected override bool ShouldProduce()
		{
			return isRestored && base.ShouldProduce();
		}

		protected override ObjectType GetResType()
		{
			return products[Random.Range(0, products.Length)];
		}
	}
}
