/*
 * Shows the localized greeting followed by the selected player id, refreshing on Player's
 * selection event, which it joins in Awake and leaves in OnDestroy.
 */
using UnityEngine;

namespace TimeManagerEngine
{
public class WelcomeLabel : MonoBehaviour
{
    public tk2dTextMesh label;

    void Awake()
    {
        TimeManagerEngine.Player.Instance.event_selectedIdChanged += UpdateLabel;
        UpdateLabel(TimeManagerEngine.Player.Instance.SelectedId);
    }

    void OnDestroy()
    {
        TimeManagerEngine.Player.Instance.event_selectedIdChanged -= UpdateLabel;
    }

    void UpdateLabel(string id)
    {
        string message = TimeManagerEngine.LocalizationManager.GetLocalizedString("title_txt_hello");
        // A null id shows the greeting alone.
        if (id != null)
            message += id;

        label.text = message;
    }
}
}
