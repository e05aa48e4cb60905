/*
 * Builds one guide button per entry in a GuideData asset and fills a shared panel with the chosen
 * entry's image, text and resource counts. Awake gives each button its zero-based list index and
 * then shows entry 0. ShowGuide writes the entry at a given index to the serialized UI references.
 */
using TimeManagerEngine;
using UnityEngine;
using UnityEngine.UI;

public class GuideController : MonoBehaviour
{
    [SerializeField] private GuideData _guideData;
    [SerializeField] private Transform _guideParent;
    [SerializeField] private Image _guideLevelImage;
    [SerializeField] private Text _guideText;
    [SerializeField] private GameObject _buttonPrefab;
    [Header("Resources")]
    [SerializeField] private Text _woodCount;
    [SerializeField] private Text _foodCount;
    [SerializeField] private Text _ironCount;
    [SerializeField] private Text _colbCount;

    private void Awake()
    {
        int levelNumber = 0;
        foreach(LevelGuide guide in _guideData.Guides)
        {
            Instantiate(_buttonPrefab, _guideParent).GetComponent<GuideButton>().SetInformation(levelNumber);
            levelNumber++;
        }
        // Needs at least one guide: with an empty list, index 0 is out of range and the lookup
        // throws.
        ShowGuide(0);
    }

    public void ShowGuide(int guideNumber)
    {
        LevelGuide guide = _guideData.Guides[guideNumber];
        
        _guideLevelImage.sprite = guide.LevelImage;
        // The same key is used for every guide, so this text does not change between entries.
        _guideText.text = LocalizationManager.GetLocalizedString("guide_text");
        _foodCount.text = guide.FoodCount.ToString();
        _woodCount.text = guide.WoodCount.ToString();
        _ironCount.text = guide.StoneCount.ToString();
        _colbCount.text = guide.ColbCount.ToString();
    }
}
