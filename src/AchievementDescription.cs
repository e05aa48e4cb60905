/*
 * Pop-up describing one achievement: Show localizes the title and body keys that GameConsts gives
 * for the element's type, moves the panel beside that element and activates it, and Hide
 * deactivates it.
 */
using UnityEngine;


namespace TimeManagerEngine
{
	public class AchievementDescription : MonoBehaviour 
	{
		public tk2dTextMesh titleLabel;
		public tk2dTextMesh	bodyLabel;
		public GameObject	panel;

        private const float ACHIEVEMENT_DESCRIPTION_Y_OFFSET = 180.0f;

        Vector3 targetPos = Vector3.zero;
		string strTitle = string.Empty;
		string strBody = string.Empty;

		public void Show(AchievementElement targetObj, float offsetDirection)
		{
			GameConsts.GetTrophieStrings( targetObj.type, out strTitle, out strBody );

			titleLabel.text = LocalizationManager.GetLocalizedString( strTitle );
            titleLabel.Commit();
			bodyLabel.text = LocalizationManager.GetLocalizedString( strBody );
            bodyLabel.Commit();

			targetPos = targetObj.transform.position;
			targetPos.z = transform.position.z;
            // An offsetDirection of 1 puts the panel 180 units above the element; -1 puts it 180
            // below.
            targetPos.y += offsetDirection * ACHIEVEMENT_DESCRIPTION_Y_OFFSET;
			transform.position = targetPos;
			
			panel.SetActive( true );
		}


		public void Hide()
		{
			panel.SetActive( false );
		}
	}
}
