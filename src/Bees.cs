/*
 * Sets the bees sprite from additionalInfo_2, places the bees child object at the path point, and
 * spawns a common magic effect below the object when HideBees runs.
 */
namespace TimeManagerEngine
{
	public class Bees : BaseMapObject
	{
		public UnityEngine.GameObject bees;
		
		public override void Init (ObjectType objType)
		{
			base.Init(objType);
			spriteObject.SetSprite(objectsAtlas, "bees_" + additionalInfo_2);
			UnityEngine.Vector3 bPos = ObjectPathPoint.PointPosition;
			// Only x and y follow the path point; depth is forced to 300.
			bPos.z = 300;
            bees.transform.position = bPos;
		}
        //  Функция, при которой прячем пчёл
        public void HideBees()
        {
            UnityEngine.Vector3 effectPos = transform.position;             //  Позиция эффекта
            effectPos.y -= 60f;
            effectPos.z -= 10f;
            wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_CommonMagic, effectPos);         //  Создаём обычную магию
        }
	}
}
