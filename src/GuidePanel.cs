/*
 * Level guide window. On Start it fills in the level header, guide text, level picture and
 * starting wood, stone, food and gem counts, and its OK button swaps to the pause panel.
 */
using UnityEngine;
using TimeManagerEngine;
using UnityEngine.UI;

public class GuidePanel : wqWindowCustomClip
{
	[SerializeField]
	[Space(10)]
	private GuideData _guides;

	[SerializeField]
	private Text _levelNumber;

	[SerializeField]
	private Text _guideText;

	[SerializeField]
	private Image _guideImage;

	[SerializeField]
	private Text _woodCount;

	[SerializeField]
	private Text _stoneCount;

	[SerializeField]
	private Text _foodCount;

	[SerializeField]
	private Text _cristallCount;


	protected override void OnStartShow()
	{
		base.OnStartShow();
	}

	public void Start()
	{
		// The localized header is a format string that receives the level number.
		_levelNumber.text = string.Format(LocalizationManager.GetLocalizedString("goal_txt_header"), Player.Instance.CurrentLevel);
		_guideText.text = LocalizationManager.GetLocalizedString("guide_text");
		// Guides are indexed from zero by level, so level 1 reads Guides[0].
		_guideImage.sprite = _guides.Guides[Player.Instance.CurrentLevel - 1].LevelImage;
		// The counts come from the loaded level's start condition.
		_woodCount.text = wqLocalSingletonBehaviour<LevelDataManager>.Instance.LevelData.start_condition.wood.ToString();
		_stoneCount.text = wqLocalSingletonBehaviour<LevelDataManager>.Instance.LevelData.start_condition.stone.ToString();
		_foodCount.text = wqLocalSingletonBehaviour<LevelDataManager>.Instance.LevelData.start_condition.food.ToString();
		_cristallCount.text = wqLocalSingletonBehaviour<LevelDataManager>.Instance.LevelData.start_condition.gem.ToString();
	}

	public void OnButtonOk_Clicked()
	{
		wqSingleWindowManager.Instance.wndManager.ChangeWndTo("PausePanel", true, Constants.SCREENS_CACHING, true);
	}
}
