/*
 * Fills the level start panel each time it is enabled with a localized title carrying the current
 * level number, a per-level intro text, a picture chosen by level range, and one row per set task.
 * The OK handler hides those rows and the intro text, closes the panel through the window manager,
 * then shows the game panel. Both methods share the field i as their loop counter.
 */
using UnityEngine;
using UnityEngine.UI;
using TimeManagerEngine;

namespace TimeManagerEngine
{
	public class StartPanel : wqWindowCustomClip
	{
        public tk2dTextMesh textTitle;

        public Text startLevelText;
        public tk2dSpriteCollectionData startPicturesAtlas;
        public tk2dBaseSprite startPictureSprite;

        public Text[] tasks;
        private int i;

        private void OnEnable()
        {
            startLevelText.gameObject.SetActive(true);

            textTitle.text =string.Format(LocalizationManager.GetLocalizedString("goal_txt_header"),Player.I.CurrentLevel); 
            textTitle.Commit();

            // The level is padded to two digits, so level 7 reads key "start_txt_level07".
            startLevelText.text = LocalizationManager.GetLocalizedString("start_txt_level"+Player.I.CurrentLevel.ToString("00"));
            string spriteName;

            // Bounds are tested in order, so level 30 fails the first two checks and gets world03;
            // levels 53 to 57 reuse earlier pictures and 58 upward fall back to world01.
            if (Player.I.CurrentLevel <= 12)
            {
                spriteName = "sp_world01";
            }
            else if (Player.I.CurrentLevel <= 24)
            {
                spriteName = "sp_world02";
            }
            else if (Player.I.CurrentLevel <= 37)
            {
                spriteName = "sp_world03";
            }
            else if (Player.I.CurrentLevel <= 52)
            {
                spriteName = "sp_world04";
            }
            else if (Player.I.CurrentLevel == 53 || Player.I.CurrentLevel == 54)
            {
                spriteName = "sp_world03";
            }
            else if (Player.I.CurrentLevel == 55 || Player.I.CurrentLevel == 56 || Player.I.CurrentLevel == 57)
            {
                spriteName = "sp_world02";
            }
            else
            {
               spriteName = "sp_world01";
            }

            startPictureSprite.SetSprite(startPicturesAtlas, spriteName);

            for (i = 0; i < TaskManager.Instance.taskType.Length; i++)
            {
                // Each row is hidden first, so a row left on from an earlier level stays off when
                // its task is NONE.
                tasks[i].gameObject.transform.parent.gameObject.SetActive(false);
                if (TaskManager.Instance.taskType[i] != (int)TaskType.NONE)
                {
                    // The amount follows in brackets, e.g. a task amount of 5 appends " (5)".
                    tasks[i].text = LocalizationManager.GetLocalizedString(GameConsts.TaskToString( TaskManager.Instance.taskType[i])) + " (" + TaskManager.Instance.taskAmount[i] + ")";
                    tasks[i].gameObject.transform.parent.gameObject.SetActive(true);
                }
            }
        }
		
		public void OnButtonOk_Click()
		{
            // Turning the rows and intro text off here leaves OnEnable to switch on only what the
            // next level needs.
            for (i = 0; i < TaskManager.Instance.taskType.Length; i++)
            {
                tasks[i].gameObject.transform.parent.gameObject.SetActive(false);
            }
            startLevelText.gameObject.SetActive(false);
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.HideWnd(this, true, false);
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.ShowGamePanel();
		}
	}
}
