/*
 * Plays the button-click sound through AudioManager whenever the tk2dUIItem on this GameObject
 * raises OnClick; that component must be present when Awake runs.
 */
using UnityEngine;


namespace TimeManagerEngine
{
    public class ButtonSound : MonoBehaviour
    {
        private tk2dUIItem item;
        
        private void Awake()
        {
            item = GetComponent<tk2dUIItem>();
            item.OnClick += OnClick;
        }

        private void OnClick()
        {
            AudioManager.I.PlaySound(AudioClipId.sound_btn_click);
        }
    }
}
