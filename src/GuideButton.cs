/*
 * Sets up one level-guide button: it shows a localized header with the guide number counted from
 * one, locks the button for guides past the player's maximum level, and on click opens that guide
 * through the scene's GuideController.
 */
using TimeManagerEngine;
using UnityEngine;
using UnityEngine.UI;

public class GuideButton : MonoBehaviour
{
    [SerializeField] private Text _levelName;
    private int _guideNumber;
    private GuideController _guideController;

    public void SetInformation(int number)
    {
        _guideNumber = number;
        // Guide numbers start at zero, so guide 4 stands for level 5 and is locked while
        // MaxAvailableLevel is 4.
        if(_guideNumber + 1 > Player.I.MaxAvailableLevel)
        {
            GetComponent<Button>().interactable = false;
        }           
        _levelName.text = string.Format(LocalizationManager.GetLocalizedString("goal_txt_header"), _guideNumber + 1);
        _guideController = FindObjectOfType<GuideController>();
        GetComponent<Button>().onClick.AddListener(OpenGuide);
    }

    public void OpenGuide()
    {
        _guideController.ShowGuide(_guideNumber);
    }
}
